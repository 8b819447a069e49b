using System;

namespace Rational.Test.Ft.Cm
{
	/// <summary>
	/// A source-control operation on a set of files.
	/// </summary>
	public class CMBaseTransaction
	{
		protected readonly System.Collections.ArrayList files = new System.Collections.ArrayList();

		/// <summary>
		/// Checks out the files that are under source control and not checked out yet.
		/// </summary>
		public void CheckoutIfNecessary(string comment, bool reserved, bool preserveTime)
		{
			foreach (string file in files)
			{
				ClearCaseState state = ClearCase.GetInstance().GetState(file);
				if (state.IsUnderCM() && !state.IsCheckedOutSelf())
					ClearCase.SetCheckout(file, reserved ? "reserved" : "unreserved");
			}
		}

		public void CheckoutIfNecessary(string comment, bool reserved, bool preserveTime, bool convertHijack)
		{
			CheckoutIfNecessary(comment, reserved, preserveTime);
		}
		/// <summary>
		/// Moves a file; an element of source control keeps its state under the new name.
		/// </summary>
		protected static void Move(string file, string renamed)
		{
			System.IO.File.Move(file, renamed);
			string[] entry = ClearCase.Entry(file);
			if (entry != null)
			{
				ClearCase.SetEntry(file, null);
				ClearCase.SetEntry(renamed, entry);
			}
		}

		public const int REMOVE_KEEP = 1;
		public void SetFilteredList(FileLinkedList list) { throw new System.NotImplementedException(); }
		public void MergeIfNecessary() { throw new System.NotImplementedException(); }
		public void CheckIn(string sComment, bool bKeepCheckedOut) { throw new System.NotImplementedException(); }
		public void StopCheckin() { throw new System.NotImplementedException(); }
		public void CheckOut(string sComment, bool bConvertHijackToCheckout, bool reserved, bool bPreserveTime) { throw new System.NotImplementedException(); }
		public void Update() { throw new System.NotImplementedException(); }
		public void AddToClearCase(string sComment, bool bKeepCheckedOut, bool reserved) { throw new System.NotImplementedException(); }
		public void UncheckOut(bool bKeepFiles) { throw new System.NotImplementedException(); }
		public const int REMOVE_NOKEEP = 2;

		/// <summary>
		/// Takes the files out of source control; REMOVE_NOKEEP also deletes them.
		/// </summary>
		public void Remove(int how)
		{
			foreach (string file in files)
			{
				if (ClearCase.GetInstance().IsElement(file))
					ClearCase.SetEntry(file, null);
				if (how == REMOVE_NOKEEP)
					System.IO.File.Delete(file);
			}
		}
	}
}
