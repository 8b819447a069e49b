using System;

namespace Rational.Test.Ft.Cm
{
	public class CMFolderTransaction : CMBaseTransaction
	{
		public CMFolderTransaction(string sPath, string sDatastoreLocation, Rational.Test.Ft.Services.IActionMonitor feedback) { }
	}
}
