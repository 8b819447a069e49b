using System;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Cm
{
	public class CMScriptTransaction : CMBaseTransaction
	{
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
			files.Add(definition.GetScriptFile().FullName);
			foreach (string asset in definition.GetScriptAssets(true))
				files.Add(System.IO.Path.Combine(definition.GetDatastore(), asset));
		}
		public void CopyTo(string oldUID, string newFilePath) { throw new System.NotImplementedException(); }
		public void MergeSharedMap() { throw new System.NotImplementedException(); }
		public void CheckinSharedMap(string sComment, bool bKeepCheckedOut) { throw new System.NotImplementedException(); }
		public Rational.Test.Ft.Cm.FileLinkedList List() { throw new System.NotImplementedException(); }
	}
}
