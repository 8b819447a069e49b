using System;

namespace Rational.Test.Ft.Cm
{
	public class CMDatastoreTransaction : CMBaseTransaction
	{
		public CMDatastoreTransaction(string sDatastoreLocation, string sProjectLocation) { }
		public Rational.Test.Ft.Cm.FileLinkedList List() { throw new System.NotImplementedException(); }
		public CMDatastoreTransaction(string sDatastoreLocation, string sProjectLocation, Rational.Test.Ft.Services.IActionMonitor feedback) { }
		public void RegisterTypes() { throw new System.NotImplementedException(); }
	}
}
