using System;

namespace Rational.Test.Ft.Services
{
	public class TestManager
	{
		public static TestManager GetInstance() { throw new System.NotImplementedException(); }
		public void EnsureRepoServer() { throw new System.NotImplementedException(); }
		public bool IsLoggedIn() { throw new System.NotImplementedException(); }
		public void Logout() { throw new System.NotImplementedException(); }
		public static bool IsTestManagerInstalled() { throw new System.NotImplementedException(); }
		public bool CanRegisterDatastore() { throw new System.NotImplementedException(); }
		public void UnregisterDatastore(string datastore, bool arg1) { throw new System.NotImplementedException(); }
		public void RegisterDatastore(string datastore, string datastoreLogicalName) { throw new System.NotImplementedException(); }
		public string getProjectDatapoolPath() { throw new System.NotImplementedException(); }
		public static bool CanDatastoreBeRegistered(string datastore) { throw new System.NotImplementedException(); }
		public static bool CanDatastoreBeUnRegistered(string datastore) { throw new System.NotImplementedException(); }
		public string GetScriptSourceNameByUID(string srcUID) { throw new System.NotImplementedException(); }
		public string GetScriptSourcePathByUID(string srcUID) { throw new System.NotImplementedException(); }
	}
}
