using System;
using System.IO;
using System.Text.RegularExpressions;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Services.Ide
{
	/// <summary>
	/// Renames a test object or a verification point of a script: in its definition, its
	/// private map, the verification point's baseline file and the helper.
	/// </summary>
	public class RenameAssetService
	{
		private static readonly Regex identifier = new Regex("^[A-Za-z_][A-Za-z0-9_]*$");
		private readonly string datastore;
		private readonly string script;
		private readonly bool isTestObject;

		public RenameAssetService(string datastore, string script, bool isTestObject)
		{
			this.datastore = datastore;
			this.script = script;
			this.isTestObject = isTestObject;
		}

		/// <summary>
		/// Null when the new name may be given; else the reason it may not.
		/// </summary>
		public string ValidateAssetName(string oldName, string newName)
		{
			if (newName == null || !identifier.IsMatch(newName))
				return Message.Fmt("renameasset.invalid", newName);
			ScriptDefinition definition = ScriptDefinition.Load(datastore, script);
			bool exists = isTestObject ? definition.GetMapId(newName) != null : definition.GetVpFileName(newName) != null;
			return exists ? Message.Fmt("renameasset.exists", newName) : null;
		}

		public void Rename(IActionMonitor monitor, string oldName, string newName)
		{
			ScriptDefinition definition = ScriptDefinition.Load(datastore, script);
			if (isTestObject)
			{
				string id = definition.GetMapId(oldName);
				if (definition.IsPrivateMap())
				{
					MapFile map = new MapFile(Path.Combine(datastore, definition.GetMapName()));
					map.Rename(id, newName);
					map.Write();
				}
				definition.SetTestObject(newName, id, definition.GetRole(oldName), definition.IsDeletedFromMap(oldName));
				definition.RemoveTestObject(oldName);
			}
			else
			{
				string oldFile = Path.Combine(datastore, definition.GetVpFileName(oldName));
				string newFile = Rational.Test.Ft.Vp.Impl.FtVerificationPoint.GetVPBaselineFileName(datastore, script, newName);
				File.Move(oldFile, newFile);
				definition.SetVp(newName, DatastoreDefinition.GetDatastoreRelativeName(new FileInfo(newFile)));
				definition.RemoveVp(oldName);
			}
			definition.Store();
			ScriptFiles.WriteHelper(definition, "vb");
			monitor.Worked(1);
		}
	}
}
