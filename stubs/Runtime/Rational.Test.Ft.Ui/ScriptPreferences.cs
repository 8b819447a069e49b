using System;

namespace Rational.Test.Ft.Ui
{
	public class ScriptPreferences
	{
		public static Rational.Test.Ft.Ui.ScriptPreferences GetScriptPreferences() { throw new System.NotImplementedException(); }
		public string GetHelperSuperclass(string datastore) { throw new System.NotImplementedException(); }
		public void SetHelperSuperclass(string datastore, string arg1) { throw new System.NotImplementedException(); }
	}
}
