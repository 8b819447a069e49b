// Stand-in for the test-management server, which is not rebuilt here. Whether it is installed
// and logged in comes from the setting FT_TESTMANAGER ("loggedin", "installed", or anything
// else for not installed); the project is the one that FT_TESTMANAGER_PROJECT names
// ("TestProject" by default). Datastore registrations are kept in the preferences file
// "testmanager", one "datastore=logical name|script-source id" line each.
using System;
using System.Collections;
using System.IO;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Services
{
	public class TestManager
	{
		private static TestManager instance;
		private readonly string setting = Setting("FT_TESTMANAGER");
		private static readonly PreferenceFile registrations = new PreferenceFile("testmanager");
		private bool loggedIn = Setting("FT_TESTMANAGER") == "loggedin";

		private static string Setting(string name)
		{
			string value = Environment.GetEnvironmentVariable(name);
			return value == null ? "" : value.ToLowerInvariant();
		}

		private static string ProjectName()
		{
			string project = Environment.GetEnvironmentVariable("FT_TESTMANAGER_PROJECT");
			return project == null || project.Length == 0 ? "TestProject" : project;
		}

		/// <summary>
		/// The one instance, or null when test management is not installed.
		/// </summary>
		public static TestManager GetInstance()
		{
			if (!IsTestManagerInstalled())
				return null;
			if (instance == null || instance.setting != Setting("FT_TESTMANAGER"))
				instance = new TestManager();
			return instance;
		}

		public static bool IsTestManagerInstalled()
		{
			return Setting("FT_TESTMANAGER") == "loggedin" || Setting("FT_TESTMANAGER") == "installed";
		}

		/// <summary>
		/// The repository server is part of the server that is not rebuilt: nothing to start.
		/// </summary>
		public void EnsureRepoServer() { }

		public bool IsLoggedIn() { return loggedIn; }
		public void Logout() { loggedIn = false; }
		public bool CanRegisterDatastore() { return loggedIn; }

		private static string Key(string datastore)
		{
			return Path.GetFullPath(datastore).TrimEnd(Path.DirectorySeparatorChar);
		}

		private void CheckLoggedIn()
		{
			if (!loggedIn)
				throw new TestManagerException(Message.Fmt("testmanager.not_logged_in"));
		}

		public void RegisterDatastore(string datastore, string logicalName)
		{
			CheckLoggedIn();
			if (Registration(datastore, 0) != null)
				throw new TestManagerException(Message.Fmt("testmanager.registered", datastore));
			registrations.Set(Key(datastore), logicalName + "|" + DatastoreDefinition.Get(datastore).GetScriptSourceUID());
		}

		public void UnregisterDatastore(string datastore, bool keepAssets)
		{
			CheckLoggedIn();
			Hashtable all = registrations.Load();
			all.Remove(Key(datastore));
			registrations.Save(all);
		}

		/// <summary>
		/// A registered datastore's project name (part 0) or project path (part 1); null when
		/// the datastore is not registered.
		/// </summary>
		internal static string Registration(string datastore, int part)
		{
			if (registrations.Get(Key(datastore), null) == null)
				return null;
			return part == 0 ? ProjectName() : ProjectPath();
		}

		/// <summary>
		/// The project's folder on the server, which the stand-in keeps under the system's
		/// temporary folder.
		/// </summary>
		private static string ProjectPath()
		{
			return Path.Combine(Path.Combine(Path.GetTempPath(), "testmanager"), ProjectName());
		}

		public static bool CanDatastoreBeRegistered(string datastore)
		{
			TestManager testManager = GetInstance();
			return testManager != null && testManager.IsLoggedIn() && DatastoreDefinition.IsValidDatastore(datastore) && Registration(datastore, 0) == null;
		}

		public static bool CanDatastoreBeUnRegistered(string datastore)
		{
			TestManager testManager = GetInstance();
			return testManager != null && testManager.IsLoggedIn() && Registration(datastore, 0) != null;
		}

		public string getProjectDatapoolPath()
		{
			return Path.Combine(ProjectPath(), "datapools");
		}

		/// <summary>
		/// The logical name of the datastore registered with a script-source id, or null.
		/// </summary>
		public string GetScriptSourceNameByUID(string uid) { return ByUID(uid, true); }

		/// <summary>
		/// The path of the datastore registered with a script-source id, or null.
		/// </summary>
		public string GetScriptSourcePathByUID(string uid) { return ByUID(uid, false); }

		private string ByUID(string uid, bool name)
		{
			foreach (DictionaryEntry entry in registrations.Load())
			{
				string[] parts = ((string)entry.Value).Split('|');
				if (parts[1] == uid)
					return name ? parts[0] : (string)entry.Key;
			}
			return null;
		}
	}
}
