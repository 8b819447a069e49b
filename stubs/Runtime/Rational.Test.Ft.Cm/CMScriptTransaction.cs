using System;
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
		public void RenameTo(string newDatastoreRelativeName) { throw new System.NotImplementedException(); }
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
		public void CopyTo(string oldUID, string newFilePath) { throw new System.NotImplementedException(); }

		/// <summary>
		/// The shared map that the script uses, as a transaction of its own; null for a private map.
		/// </summary>
		private CMFileTransaction SharedMap()
		{
			return definition == null || definition.IsPrivateMap() || definition.GetMapName() == null ? null : new CMFileTransaction(System.IO.Path.Combine(definition.GetDatastore(), definition.GetMapName()));
		}

		public void MergeSharedMap()
		{
			if (SharedMap() != null)
				SharedMap().MergeIfNecessary();
		}

		public void CheckinSharedMap(string sComment, bool bKeepCheckedOut)
		{
			if (SharedMap() != null)
				SharedMap().CheckIn(sComment, bKeepCheckedOut);
		}

		/// <summary>
		/// The script's files that exist: the script, its helper, definition and own assets, and
		/// the shared map that it uses.
		/// </summary>
		public Rational.Test.Ft.Cm.FileLinkedList List()
		{
			FileLinkedList list = new FileLinkedList();
			foreach (string file in files)
				if (System.IO.File.Exists(file))
					list.Add(new DiskObj(file));
			if (SharedMap() != null)
				list.Add(new DiskObj(System.IO.Path.Combine(definition.GetDatastore(), definition.GetMapName())));
			return list;
		}
	}
}
