using System;

namespace Rational.Test.Ft.Script.Impl
{
	public class ScriptDefinition
	{
		public static Rational.Test.Ft.Script.Impl.ScriptDefinition Load(object datastore, string script) { throw new System.NotImplementedException(); }
		public string GetDatasetName() { throw new System.NotImplementedException(); }
		public string GetMapName() { throw new System.NotImplementedException(); }
		public string GetScriptName() { throw new System.NotImplementedException(); }
		public void SetDatasetName(string dsName) { throw new System.NotImplementedException(); }
		public object GetScriptDefinitionFile() { throw new System.NotImplementedException(); }
		public static void Store(Rational.Test.Ft.Script.Impl.ScriptDefinition scriptDef, object scriptDefinitionFile) { throw new System.NotImplementedException(); }
		public string GetMapId(string testObjectName) { throw new System.NotImplementedException(); }
		public string GetVpFileName(string vpName) { throw new System.NotImplementedException(); }
		public System.Collections.IEnumerator GetVpNames() { throw new System.NotImplementedException(); }
		public System.Collections.IEnumerator GetTestObjectNames() { throw new System.NotImplementedException(); }
		public bool IsPrivateDataset() { throw new System.NotImplementedException(); }
		public bool IsPrivateMap() { throw new System.NotImplementedException(); }
		public bool IsDeletedFromMap(string testObjectName) { throw new System.NotImplementedException(); }
		public string GetRole(string testObjectName) { throw new System.NotImplementedException(); }
		public string GetHelperSuperClass() { throw new System.NotImplementedException(); }
		public void SetHelperSuperClass(object arg0) { throw new System.NotImplementedException(); }
		public void RemovePrivateDatapool() { throw new System.NotImplementedException(); }
		public string GetDatastore() { throw new System.NotImplementedException(); }
		public static void VerifyTestFolderName(object datastoreRelativeName, string arg1) { throw new System.NotImplementedException(); }
		public void SetMapName(string mapname) { throw new System.NotImplementedException(); }
		public static object GetFile(string project, string script) { throw new System.NotImplementedException(); }
		public static Rational.Test.Ft.Script.Impl.ScriptDefinition Load(object file) { throw new System.NotImplementedException(); }
		public static void VerifyDatapoolName(string name, string lang) { throw new System.NotImplementedException(); }
		public static void VerifyScriptName(string scriptName, string suffix) { throw new System.NotImplementedException(); }
		public string[] GetScriptAssets(bool arg0) { throw new System.NotImplementedException(); }
		public System.IO.FileInfo GetScriptFile() { throw new System.NotImplementedException(); }
		public static void Store(Rational.Test.Ft.Script.Impl.ScriptDefinition scriptDef, string datastore, string scriptName) { throw new System.NotImplementedException(); }
	}
}
