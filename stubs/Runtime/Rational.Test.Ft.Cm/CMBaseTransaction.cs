using System;

namespace Rational.Test.Ft.Cm
{
	public class CMBaseTransaction
	{
		public void CheckoutIfNecessary(string arg0, bool arg1, bool arg2) { throw new System.NotImplementedException(); }
		public const int REMOVE_KEEP = 1;
		public void SetFilteredList(Rational.Test.Ft.Cm.FileLinkedList arg0) { throw new System.NotImplementedException(); }
		public void MergeIfNecessary() { throw new System.NotImplementedException(); }
		public void CheckIn(string sComment, bool bKeepCheckedOut) { throw new System.NotImplementedException(); }
		public void StopCheckin() { throw new System.NotImplementedException(); }
		public void CheckOut(string sComment, bool bConvertHijackToCheckout, bool arg2, bool bPreserveTime) { throw new System.NotImplementedException(); }
		public void Update() { throw new System.NotImplementedException(); }
		public void AddToClearCase(string sComment, bool bKeepCheckedOut, bool reserved) { throw new System.NotImplementedException(); }
		public void UncheckOut(bool bKeepFiles) { throw new System.NotImplementedException(); }
		public const int REMOVE_NOKEEP = 2;
		public void Remove(object rEMOVE_NOKEEP) { throw new System.NotImplementedException(); }
	}
}
