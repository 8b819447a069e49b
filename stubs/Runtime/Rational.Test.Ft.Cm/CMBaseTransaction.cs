using System;
using System.Collections;
using System.IO;

namespace Rational.Test.Ft.Cm
{
	/// <summary>
	/// A source-control operation on a set of files, or on the filtered list that replaces them;
	/// in a recursive one, a folder stands for itself and everything below it.
	/// </summary>
	public class CMBaseTransaction
	{
		protected readonly ArrayList files = new ArrayList();
		protected ArrayList filtered;

		/// <summary>
		/// Checks out the files that are under source control and not checked out yet, a
		/// hijacked one with its changes.
		/// </summary>
		public void CheckoutIfNecessary(string comment, bool reserved, bool preserveTime)
		{
			CheckOut(comment, true, reserved, preserveTime);
		}

		public void CheckoutIfNecessary(string comment, bool reserved, bool preserveTime, bool convertHijack)
		{
			CheckOut(comment, convertHijack, reserved, preserveTime);
		}
		/// <summary>
		/// Moves a file or folder; an element of source control keeps its state under the new name.
		/// </summary>
		protected static void Move(string file, string renamed)
		{
			if (Directory.Exists(file))
				Directory.Move(file, renamed);
			else
				File.Move(file, renamed);
			string[] entry = ClearCase.Entry(file);
			if (entry != null)
			{
				ClearCase.SetEntry(file, null);
				ClearCase.SetEntry(renamed, entry);
			}
		}

		/// <summary>
		/// The paths that an operation acts on, parents first: the filtered list, or else the
		/// transaction's own files, in a recursive one with everything below a folder but the
		/// stand-in's own files.
		/// </summary>
		private ArrayList Selected(bool own)
		{
			ArrayList paths = new ArrayList();
			foreach (object path in own || filtered == null ? files : filtered)
			{
				string full = path is DiskObj ? ((DiskObj)path).GetPath() : (string)path;
				paths.Add(full);
				if (Recursive && Directory.Exists(full))
					paths.AddRange(ClearCase.Below(full));
			}
			paths.Sort();
			return paths;
		}

		protected virtual bool Recursive { get { return false; } }

		public const int REMOVE_KEEP = 1;

		public void SetFilteredList(FileLinkedList list) { filtered = list; }

		/// <summary>
		/// Another view checked in a newer version of a file checked out here: the stand-in's merge
		/// keeps this view's content, and the check-in state asks whether to go on.
		/// </summary>
		public void MergeIfNecessary()
		{
			foreach (string file in Selected(false))
				if (ClearCase.GetInstance().GetState(file).IsCheckedOutSelf() && !ClearCase.GetInstance().IsLatest(file))
					CheckinState.GetInstance().SetState(2);
		}

		/// <summary>
		/// Checks in the files checked out here, each as a new latest version, and adds the files
		/// in the view that are not under source control yet.
		/// </summary>
		public void CheckIn(string sComment, bool bKeepCheckedOut)
		{
			foreach (string file in Selected(false))
			{
				string[] entry = ClearCase.Entry(file);
				if (entry == null)
					Add(file, bKeepCheckedOut, false);
				else if (entry[1].Length > 0)
				{
					entry[0] = entry[4] = (Math.Max(int.Parse(entry[0]), int.Parse(entry[4])) + 1).ToString();
					entry[1] = bKeepCheckedOut ? entry[1] : "";
					ClearCase.StoreVersion(file, entry[0]);
					ClearCase.SetEntry(file, entry);
				}
			}
		}

		/// <summary>
		/// The user declined the merge: the files stay checked out.
		/// </summary>
		public void StopCheckin() { }

		/// <summary>
		/// Checks out the checked-in elements; a hijacked file keeps its changes when they are
		/// converted, and is given its version's content back otherwise.
		/// </summary>
		public void CheckOut(string sComment, bool bConvertHijackToCheckout, bool reserved, bool bPreserveTime)
		{
			foreach (string file in Selected(false))
			{
				ClearCaseState state = ClearCase.GetInstance().GetState(file);
				if (!state.IsUnderCM() || state.IsCheckedOutSelf())
					continue;
				if (reserved && state.IsCheckedOutOtherReserved())
					throw new ClearCaseException(Message("wsw.lookup_cor.checkedoutr", String.Join(", ", ClearCase.GetInstance().GetCheckedOutReservedViewTags(file))));
				if (state.IsHijacked() && !bConvertHijackToCheckout)
					ClearCase.LoadVersion(file, ClearCase.Entry(file)[0]);
				ClearCase.SetCheckout(file, reserved ? "reserved" : "unreserved");
			}
		}

		/// <summary>
		/// Loads the latest version of the checked-in elements that are not hijacked.
		/// </summary>
		public void Update()
		{
			foreach (string file in Selected(true))
			{
				string[] entry = ClearCase.Entry(file);
				if (entry == null || entry[1].Length > 0 || ClearCase.GetInstance().GetState(file).IsHijacked())
					continue;
				ClearCase.LoadVersion(file, entry[4]);
				entry[0] = entry[4];
				ClearCase.SetEntry(file, entry);
			}
		}

		public void AddToClearCase(string sComment, bool bKeepCheckedOut, bool reserved)
		{
			foreach (string file in Selected(false))
				Add(file, bKeepCheckedOut, reserved);
		}

		/// <summary>
		/// Makes a file or folder in the view an element at version 1, with the folders above it
		/// that are not elements yet, up to the view's top.
		/// </summary>
		private static void Add(string file, bool bKeepCheckedOut, bool reserved)
		{
			if (ClearCase.Entry(file) != null || !ClearCase.InView(file))
				return;
			string folder = Path.GetDirectoryName(Path.GetFullPath(file).TrimEnd(Path.DirectorySeparatorChar));
			if (ClearCase.InView(folder))
				Add(folder, false, false);
			ClearCase.StoreVersion(file, "1");
			ClearCase.SetEntry(file, new string[] { "1", bKeepCheckedOut ? (reserved ? "reserved" : "unreserved") : "", "", "", "1", "" });
		}

		/// <summary>
		/// Undoes the checkouts: each file gets its version's content back, the edited content
		/// kept beside it as "&lt;file&gt;.keep" when asked.
		/// </summary>
		public void UncheckOut(bool bKeepFiles)
		{
			foreach (string file in Selected(false))
			{
				string[] entry = ClearCase.Entry(file);
				if (entry == null || entry[1].Length == 0)
					continue;
				if (bKeepFiles && File.Exists(file))
					File.Copy(file, file + ".keep", true);
				ClearCase.LoadVersion(file, entry[0]);
				ClearCase.SetCheckout(file, "");
			}
		}

		public const int REMOVE_NOKEEP = 2;

		/// <summary>
		/// Takes the files out of source control, the ones below a folder first; REMOVE_NOKEEP
		/// also deletes them.
		/// </summary>
		public virtual void Remove(int how)
		{
			ArrayList paths = Selected(false);
			paths.Reverse();
			foreach (string file in paths)
			{
				if (ClearCase.GetInstance().IsElement(file))
					ClearCase.SetEntry(file, null);
				if (how == REMOVE_NOKEEP && Directory.Exists(file))
					Directory.Delete(file, true);
				else if (how == REMOVE_NOKEEP)
					File.Delete(file);
			}
		}

		private static string Message(string key, string arg)
		{
			return Rational.Test.Ft.Util.Message.Fmt(key, arg);
		}
	}
}
