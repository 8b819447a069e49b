using System;

namespace Rational.Test.Ft.Services.Ide
{
	public class RefreshDatastoreService
	{
		public RefreshDatastoreService(string dsPath, string projName, Rational.Test.Ft.Services.Ide.IMessageDialog uiMessage, Rational.Test.Ft.Services.IActionMonitor uiFeedback) { }
		public void RefreshTMRegistration() { throw new System.NotImplementedException(); }
	}
}
