using System;

namespace Rational.Test.Ft.Cm
{
	public class PathUtil
	{
		/// <summary>
		/// The definition of the script in a script file.
		/// </summary>
		public Rational.Test.Ft.Script.Impl.ScriptDefinition GetScriptDefinitionFromScriptFileName(string oldFilePath)
		{
			string datastore = GetDatastoreFromFileName(oldFilePath);
			return Rational.Test.Ft.Script.Impl.ScriptDefinition.Load(datastore, StripExtension(GetDatastoreRelativeFileName(datastore, oldFilePath)));
		}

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
		public string ConvertSlashToDot(string newDatastoreRelativeName) { return newDatastoreRelativeName.Replace('\\', '.').Replace('/', '.'); }

		/// <summary>
		/// The datastore that holds a file or folder, or null.
		/// </summary>
		public string GetDatastoreFromFileName(string oldFilePath)
		{
			return Rational.Test.Ft.Script.Impl.DatastoreDefinition.GetDatastorePathForFile(new System.IO.FileInfo(oldFilePath));
		}
		/// <summary>
		/// The script file that owns a private datapool, e.g. "ds\resources\a\Script1.rftxdp"
		/// gives "ds\a\Script1.vb".
		/// </summary>
		public string GetScriptPathFromPrivateDatapoolLocation(string sPath)
		{
			string datastore = GetDatastoreFromFileName(sPath);
			string relative = StripExtension(GetDatastoreRelativeFileName(datastore, sPath));
			return Rational.Test.Ft.Util.FileManager.GetScriptFile(datastore, ConvertSlashToDot(relative.Substring(Rational.Test.Ft.Util.FileManager.RESOURCES.Length + 1)), "vb");
		}
	}
}
