using System;
using Rational.Test.Ft.Script.Impl;

namespace Rational.Test.Ft.Ui
{
	/// <summary>
	/// The defaults of new scripts, kept with the datastore's definition: its helper
	/// superclass, the one that the datastore's property page shows.
	/// </summary>
	public class ScriptPreferences
	{
		private static readonly ScriptPreferences instance = new ScriptPreferences();

		public static ScriptPreferences GetScriptPreferences() { return instance; }

		public string GetHelperSuperclass(string datastore)
		{
			return DatastoreDefinition.Get(datastore).GetValue("helper.superclass");
		}

		public void SetHelperSuperclass(string datastore, string superclass)
		{
			DatastoreDefinition.Get(datastore).SetValue("helper.superclass", superclass == null || superclass.Length == 0 ? null : superclass);
		}
	}
}
