using System;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Services.Ide
{
	/// <summary>
	/// The datastore's property page: its helper superclass for new scripts, its version, and
	/// its registration with test management.
	/// </summary>
	public class DatastorePropertyPageService
	{
		public const string DEFAULT_SUPERCLASS = "RationalTestScript";
		private readonly string datastore;

		public DatastorePropertyPageService(string datastore)
		{
			this.datastore = datastore;
		}

		public string GetDatastore() { return datastore; }
		public string GetDefaultHelperSuperClass() { return DEFAULT_SUPERCLASS; }

		public string GetHelperSuperClass()
		{
			string superclass = DatastoreDefinition.Get(datastore).GetValue("helper.superclass");
			return superclass == null ? DEFAULT_SUPERCLASS : superclass;
		}

		public void SetHelperSuperClass(string name)
		{
			DatastoreDefinition.Get(datastore).SetValue("helper.superclass", name == DEFAULT_SUPERCLASS ? null : name);
		}

		/// <summary>
		/// The map of new scripts when the datastore names none: their private map.
		/// </summary>
		public string GetDefaultMapName() { return Message.Fmt("vs.local_map"); }

		public string GetDatastoreVersion() { return DatastoreDefinition.Get(datastore).GetVersion(); }

		public static string GetProjectName(string datastore) { return TestManager.Registration(datastore, 0); }
		public static string GetProjectPath(string datastore) { return TestManager.Registration(datastore, 1); }
		public static string GetScriptSourceUID(string datastore) { return DatastoreDefinition.Get(datastore).GetScriptSourceUID(); }
	}
}
