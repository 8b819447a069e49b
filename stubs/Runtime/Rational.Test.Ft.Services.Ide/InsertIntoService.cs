using System;

namespace Rational.Test.Ft.Services.Ide
{
	public class InsertIntoService
	{
		public InsertIntoService(Rational.Test.Ft.Services.IActionMonitor feedback, object ideModes) { }
		public void InsertDataDrivenCommand(Rational.Test.Ft.Script.Impl.ScriptDefinition scriptDef, string datastore, string scriptName, int startLine) { throw new System.NotImplementedException(); }
		public static string GetManualVpSuffix(string vpName) { throw new System.NotImplementedException(); }
		public static string GetDynamicVpSuffix(string vpName) { throw new System.NotImplementedException(); }
		public static string GetVpSuffix(string vpName, bool isManual) { throw new System.NotImplementedException(); }
		public static string GetTestObjectSuffix() { throw new System.NotImplementedException(); }
		public string InsertTestObject(Rational.Test.Ft.Script.Impl.ScriptDefinition scriptDefn, string projectFilePath, string split) { throw new System.NotImplementedException(); }
		public string[] InsertVP(Rational.Test.Ft.Script.Impl.ScriptDefinition scriptDefn, string projectFilePath, string split) { throw new System.NotImplementedException(); }
	}
}
