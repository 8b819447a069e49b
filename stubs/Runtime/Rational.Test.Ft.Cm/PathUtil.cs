using System;

namespace Rational.Test.Ft.Cm
{
	public class PathUtil
	{
		public Rational.Test.Ft.Script.Impl.ScriptDefinition GetScriptDefinitionFromScriptFileName(string oldFilePath) { throw new System.NotImplementedException(); }

		/// <summary>
		/// A path below the datastore, e.g. "maps\Map1.rftmap".
		/// </summary>
		public string GetDatastoreRelativeFileName(object datastore, string newFilePath)
		{
			return System.IO.Path.GetFullPath(newFilePath).Substring(((string)datastore).TrimEnd('\\', '/').Length).TrimStart('\\', '/').Replace('/', '\\');
		}
		public string StripExtension(object datastoreRelativeFileName)
		{
			string name = (string)datastoreRelativeFileName;
			int dot = name.LastIndexOf('.');
			return dot > name.LastIndexOf('\\') ? name.Substring(0, dot) : name;
		}
		public string ConvertSlashToDot(string newDatastoreRelativeName) { throw new System.NotImplementedException(); }

		/// <summary>
		/// The datastore that holds a file or folder, or null.
		/// </summary>
		public string GetDatastoreFromFileName(string oldFilePath)
		{
			return Rational.Test.Ft.Script.Impl.DatastoreDefinition.GetDatastorePathForFile(new System.IO.FileInfo(oldFilePath));
		}
		public string GetScriptPathFromPrivateDatapoolLocation(string sPath) { throw new System.NotImplementedException(); }
	}
}
