using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Cm
{
	public class CMScriptTransaction : CMBaseTransaction
	{
		private readonly ScriptDefinition definition;

		public CMScriptTransaction(ScriptDefinition definition, IActionMonitor monitor) : this(definition) { }

		public CMScriptTransaction(string datastore, string script)
		{
			files.Add(FileManager.GetScriptFile(datastore, script, "vb"));
		}
		/// <summary>
		/// Renames the script's files to a new dotted script name, keeping their source-control
		/// state (see Transfer).
		/// </summary>
		public void RenameTo(string newDatastoreRelativeName) { Transfer(newDatastoreRelativeName, true); }
		/// <summary>
		/// The script's file and its own assets.
		/// </summary>
		public CMScriptTransaction(ScriptDefinition definition)
		{
			this.definition = definition;
			files.Add(definition.GetScriptFile().FullName);
			foreach (string asset in definition.GetScriptAssets(true))
				files.Add(System.IO.Path.Combine(definition.GetDatastore(), asset));
		}
		/// <summary>
		/// Copies the script's files to a new script of a dotted name, whose file is given (see
		/// Transfer).
		/// </summary>
		public void CopyTo(string oldUID, string newFilePath) { Transfer(oldUID, false); }

		/// <summary>
		/// Copies or moves the script, its helper, definition and own assets to the names of a new
		/// script; the new definition names the new assets, the script's class follows the new
		/// name and its helper is made again, through the file makers.
		/// </summary>
		private void Transfer(string newName, bool move)
		{
			string datastore = definition.GetDatastore();
			ScriptDefinition copy = definition.CopyAs(newName);
			ArrayList from = new ArrayList(definition.GetScriptAssets(true));
			ArrayList to = new ArrayList(copy.GetScriptAssets(true));
			from.Insert(0, definition.GetScriptFile().FullName);
			to.Insert(0, copy.GetScriptFile().FullName);
			for (int i = 0; i < from.Count; i++)
			{
				string source = Path.Combine(datastore, (string)from[i]);
				string target = Path.Combine(datastore, (string)to[i]);
				if (!File.Exists(source))
					continue;
				Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(target)));
				if (move)
					Move(source, target);
				else
					File.Copy(source, target, true);
			}
			copy.Store();
			FileFactory.GetInstance().Update((string)to[0], definition.GetScriptName(), newName);
			// The script's namespace follows its new place, as the templates name it.
			string script = (string)to[0];
			File.WriteAllText(script, Regex.Replace(File.ReadAllText(script), @"^(\s*Namespace )" + Regex.Escape(TemplateManager.NamespaceOf(definition.GetScriptName())) + @"\b", "${1}" + TemplateManager.NamespaceOf(newName), RegexOptions.Multiline));
			FileFactory.GetInstance().Update(Path.Combine(datastore, (string)to[2]), definition.GetScriptName(), newName);
		}

		/// <summary>
		/// The file of the shared map that the script uses; null for a private map.
		/// </summary>
		private string SharedMapFile()
		{
			return definition == null || definition.IsPrivateMap() || definition.GetMapName() == null ? null : Path.Combine(definition.GetDatastore(), definition.GetMapName());
		}

		/// <summary>
		/// Takes the script's files out of source control; a shared map that another script uses
		/// stays.
		/// </summary>
		public override void Remove(int how)
		{
			string map = SharedMapFile();
			int users = 0;
			if (map != null)
				for (IEnumerator scripts = DatastoreDefinition.Get(definition.GetDatastore()).GetObjectMapScripts(definition.GetMapName()); scripts.MoveNext(); )
					users++;
			if (users > 1 && filtered != null)
			{
				ArrayList kept = new ArrayList();
				foreach (DiskObj file in filtered)
					if (Path.GetFullPath(file.GetPath()) != Path.GetFullPath(map))
						kept.Add(file);
				filtered = kept;
			}
			base.Remove(how);
		}

		public void MergeSharedMap()
		{
			string map = SharedMapFile();
			if (map != null)
				new CMFileTransaction(map).MergeIfNecessary();
		}

		public void CheckinSharedMap(string sComment, bool bKeepCheckedOut)
		{
			string map = SharedMapFile();
			if (map != null)
				new CMFileTransaction(map).CheckIn(sComment, bKeepCheckedOut);
		}

		/// <summary>
		/// The script's files that exist: the script, its helper, definition and own assets, and
		/// the shared map that it uses.
		/// </summary>
		public Rational.Test.Ft.Cm.FileLinkedList List()
		{
			FileLinkedList list = new FileLinkedList();
			foreach (string file in files)
				if (File.Exists(file))
					list.Add(new DiskObj(file));
			string map = SharedMapFile();
			if (map != null)
				list.Add(new DiskObj(map));
			return list;
		}
	}
}
