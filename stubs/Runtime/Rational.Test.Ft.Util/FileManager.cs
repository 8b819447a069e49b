using System;

namespace Rational.Test.Ft.Util
{
	public class FileManager
	{
		public static string GetBaseName(object scriptName) { throw new System.NotImplementedException(); }
		public static string GetFileSuffix(object arg0) { throw new System.NotImplementedException(); }
		public static string GetFileDataStoreLocation(int arg0) { throw new System.NotImplementedException(); }
		public static string GetHelperClassNameSuffix() { throw new System.NotImplementedException(); }
		public static string GetPrivateDatasetName(string arg0) { throw new System.NotImplementedException(); }
		public static string GetPrivateDatasetMetadataName(string privDpName) { throw new System.NotImplementedException(); }
		public static bool IsPrivateDataset(object datastore, string datasetName) { throw new System.NotImplementedException(); }
		public static int GetFileType(object fileSuffix) { throw new System.NotImplementedException(); }
		public static string GetDataStoreRelativeName(string baseName, FILE_TYPE type) { throw new System.NotImplementedException(); }
		public static string GetDataStoreRelativeName(string baseName, int fileType) { throw new System.NotImplementedException(); }
		public static string GetScriptLanguageSuffix(string arg0) { throw new System.NotImplementedException(); }
		public static bool IsHelper(string dl, object sLocation) { throw new System.NotImplementedException(); }
		public static string GetScriptFile(string sDatastoreLocation, string sScriptName, string arg2) { throw new System.NotImplementedException(); }
		public static string StripFileSuffix(string name) { throw new System.NotImplementedException(); }
		public static string GetDirectory(string fullName) { throw new System.NotImplementedException(); }
		public static string GetProjectSuffix() { throw new System.NotImplementedException(); }
		public static string StripDirectory(string importFile) { throw new System.NotImplementedException(); }
		public static object CheckForSpecialFolders(string trim) { throw new System.NotImplementedException(); }
		public static bool IsSupportedLanguageSuffix(string t) { throw new System.NotImplementedException(); }
		public static bool IsPrivateDatapool(string sPath) { throw new System.NotImplementedException(); }
		public enum FILE_TYPE { MAP = 4 }
	}
}
