using System;

namespace Rational.Test.Ft.Services.Ide
{
	public class DatastorePropertyPageService
	{
		public static string GetProjectName(string datastore) { throw new System.NotImplementedException(); }
		public static string GetProjectPath(string datastore) { throw new System.NotImplementedException(); }
		public static string GetScriptSourceUID(string datastore) { throw new System.NotImplementedException(); }
		public DatastorePropertyPageService(string datastore) { }
		public string GetDefaultHelperSuperClass() { throw new System.NotImplementedException(); }
		public string GetHelperSuperClass() { throw new System.NotImplementedException(); }
		public void SetHelperSuperClass(string name) { throw new System.NotImplementedException(); }
		public string GetDefaultMapName() { throw new System.NotImplementedException(); }
		public string GetDatastore() { throw new System.NotImplementedException(); }
		public string GetDatastoreVersion() { throw new System.NotImplementedException(); }
	}
}
