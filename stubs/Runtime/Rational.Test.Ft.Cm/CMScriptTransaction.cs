using System;

namespace Rational.Test.Ft.Cm
{
	public class CMScriptTransaction : CMBaseTransaction
	{
		public CMScriptTransaction(object def, object uiFeedback) { }
		public void RenameTo(string newDatastoreRelativeName) { throw new System.NotImplementedException(); }
		public CMScriptTransaction(object def) { }
		public void CopyTo(string oldUID, string newFilePath) { throw new System.NotImplementedException(); }
		public void CheckoutIfNecessary(string arg0, bool arg1, bool arg2) { throw new System.NotImplementedException(); }
		public void Remove(object rEMOVE_KEEP) { throw new System.NotImplementedException(); }
		public void SetFilteredList(Rational.Test.Ft.Cm.FileLinkedList arg0) { throw new System.NotImplementedException(); }
		public void MergeSharedMap() { throw new System.NotImplementedException(); }
		public void CheckinSharedMap(string sComment, bool bKeepCheckedOut) { throw new System.NotImplementedException(); }
		public void CheckoutIfNecessary(string arg0, bool arg1, bool arg2, bool arg3) { throw new System.NotImplementedException(); }
		public Rational.Test.Ft.Cm.FileLinkedList List() { throw new System.NotImplementedException(); }
	}
}
