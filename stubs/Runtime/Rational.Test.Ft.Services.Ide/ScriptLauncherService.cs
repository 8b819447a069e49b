using System;

namespace Rational.Test.Ft.Services.Ide
{
	public class ScriptLauncherService
	{
		public ScriptLauncherService(Rational.Test.Ft.Services.Ide.IMessageDialog arg0, Rational.Test.Ft.Services.Ide.ILogDialog arg1) { }
		public string GetRationalFtArguments(Rational.Test.Ft.Services.ide iDE, string datastore, string projectName, string script) { throw new System.NotImplementedException(); }
	}
}
