using System;

namespace Rational.Test.Ft.Services.Ide
{
	public class InterfaceSummaryHelpService
	{
		public InterfaceSummaryHelpService(Rational.Test.Ft.Services.ide iDE, Rational.Test.Ft.Services.Ide.IMessageDialog arg1) { }
		public void ShowHelp(string script, string testObjectName, string datastore) { throw new System.NotImplementedException(); }
	}
}
