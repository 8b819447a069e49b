using System;

namespace Rational.Test.Ft.Services.Ide
{
	public class CreateDatastoreService
	{
		public CreateDatastoreService(Rational.Test.Ft.Services.Ide.IMessageDialog uiMessage, Rational.Test.Ft.Services.IActionMonitor uiFeedback) { }
		public bool register(string datastoreLocation, string datastoreName, bool registerInTM, bool arg3) { throw new System.NotImplementedException(); }
	}
}
