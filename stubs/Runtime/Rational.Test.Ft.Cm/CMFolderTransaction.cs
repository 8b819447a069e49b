using System;

namespace Rational.Test.Ft.Cm
{
	/// <summary>
	/// A source-control operation on a folder and everything below it.
	/// </summary>
	public class CMFolderTransaction : CMBaseTransaction
	{
		public CMFolderTransaction(string sPath, string sDatastoreLocation, Rational.Test.Ft.Services.IActionMonitor feedback) { files.Add(sPath); }
		protected override bool Recursive { get { return true; } }
	}
}
