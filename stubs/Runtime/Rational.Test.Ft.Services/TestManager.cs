// Stand-in for the test-management server, which is not rebuilt here. Whether it is installed
// and logged in comes from the setting FT_TESTMANAGER ("loggedin", "installed", or anything
// else for not installed).
using System;

namespace Rational.Test.Ft.Services
{
	public class TestManager
	{
		private static TestManager instance;
		private bool loggedIn = Setting() == "loggedin";

		private static string Setting()
		{
			string value = Environment.GetEnvironmentVariable("FT_TESTMANAGER");
			return value == null ? "" : value.ToLowerInvariant();
		}

		/// <summary>
		/// The one instance, or null when test management is not installed.
		/// </summary>
		public static TestManager GetInstance()
		{
			if (!IsTestManagerInstalled())
				return null;
			if (instance == null)
				instance = new TestManager();
			return instance;
		}

		public static bool IsTestManagerInstalled()
		{
			return Setting() == "loggedin" || Setting() == "installed";
		}

		/// <summary>
		/// The repository server is part of the server that is not rebuilt: nothing to start.
		/// </summary>
		public void EnsureRepoServer() { }

		public bool IsLoggedIn() { return loggedIn; }
		public void Logout() { loggedIn = false; }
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
