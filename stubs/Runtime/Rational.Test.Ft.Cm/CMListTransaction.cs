using System;

namespace Rational.Test.Ft.Cm
{
	public class CMListTransaction : CMBaseTransaction
	{
		public CMListTransaction(string datastore, Rational.Test.Ft.Services.IActionMonitor uiFeedback) { }
		public void MakeListFromPaths(System.Collections.IEnumerator enumerator) { throw new System.NotImplementedException(); }
		public void RenameTo(object newFilePath) { throw new System.NotImplementedException(); }
		public CMListTransaction(Rational.Test.Ft.Services.IActionMonitor feedback) { }
	}
}
