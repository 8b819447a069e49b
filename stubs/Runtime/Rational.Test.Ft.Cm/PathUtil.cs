using System;

namespace Rational.Test.Ft.Cm
{
	public class PathUtil
	{
		public Rational.Test.Ft.Script.Impl.ScriptDefinition GetScriptDefinitionFromScriptFileName(string oldFilePath) { throw new System.NotImplementedException(); }
		public string GetDatastoreRelativeFileName(object datastore, string newFilePath) { throw new System.NotImplementedException(); }
		public string StripExtension(object datastoreRelativeFileName) { throw new System.NotImplementedException(); }
		public string ConvertSlashToDot(string newDatastoreRelativeName) { throw new System.NotImplementedException(); }
		public string GetDatastoreFromFileName(string oldFilePath) { throw new System.NotImplementedException(); }
		public string GetScriptPathFromPrivateDatapoolLocation(string sPath) { throw new System.NotImplementedException(); }
	}
}
