using System;

namespace Rational.Test.Ft.Script.Impl
{
	public class DatastoreDefinition
	{
		public static Rational.Test.Ft.Script.Impl.DatastoreDefinition Get(string dsPath) { throw new System.NotImplementedException(); }
		public static Rational.Test.Ft.Script.Impl.DatastoreDefinition Get(string dsPath, bool arg1, bool arg2) { throw new System.NotImplementedException(); }
		public bool IsDatapool(System.IO.FileInfo dp) { throw new System.NotImplementedException(); }
		public static string GetDatastoreRelativeName(System.IO.FileInfo arg0) { throw new System.NotImplementedException(); }
		public static void Refresh(string sDatastore) { throw new System.NotImplementedException(); }
		public System.Collections.IEnumerator GetObjectMapScripts(string relativeFileName) { throw new System.NotImplementedException(); }
		public System.Collections.IEnumerator GetDatapoolScripts(string relativeFileName) { throw new System.NotImplementedException(); }
		public System.Collections.IEnumerator GetScripts() { throw new System.NotImplementedException(); }
		public System.Collections.IEnumerator GetSharedMaps() { throw new System.NotImplementedException(); }
		public bool IsUnderCM() { throw new System.NotImplementedException(); }
		public bool IsLatestVersion() { throw new System.NotImplementedException(); }
		public int CompareMajorVersion() { throw new System.NotImplementedException(); }
		public bool IsScript(System.IO.FileInfo item) { throw new System.NotImplementedException(); }
		public System.Collections.IEnumerator GetSuperClasses(string language) { throw new System.NotImplementedException(); }
		public int CompareMinorVersion() { throw new System.NotImplementedException(); }
		public static string GetDatastorePathForFile(System.IO.FileInfo arg0) { throw new System.NotImplementedException(); }
		public static bool IsValidDatastore(string fullName) { throw new System.NotImplementedException(); }
		public bool IsMap(System.IO.FileInfo subFile) { throw new System.NotImplementedException(); }
		public bool IsLibrary(System.IO.FileInfo subFile) { throw new System.NotImplementedException(); }
		public System.Collections.IEnumerator GetSharedDatapools() { throw new System.NotImplementedException(); }
		public string GetScriptSourceUID() { throw new System.NotImplementedException(); }
	}
}
