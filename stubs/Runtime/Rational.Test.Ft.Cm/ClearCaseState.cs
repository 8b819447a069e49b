using System;

namespace Rational.Test.Ft.Cm
{
	/// <summary>
	/// The source-control state of a path when it was asked for, as the version-control
	/// stand-in keeps it (see ClearCase): this view's checkout, the other views' reserved
	/// checkouts, and a hijack, a checked-in file changed on disk.
	/// </summary>
	public class ClearCaseState
	{
		private readonly string[] entry;
		private readonly bool inView;
		private readonly bool hijacked;

		internal ClearCaseState(string[] entry, bool inView, bool hijacked)
		{
			this.entry = entry;
			this.inView = inView;
			this.hijacked = hijacked;
		}

		public bool IsUnderCM() { return entry != null; }
		public bool IsInView() { return inView; }
		public bool IsCheckedOutSelf() { return entry != null && entry[1].Length > 0; }
		public bool IsCheckedOutSelfReserved() { return entry != null && entry[1] == "reserved"; }
		public bool IsCheckedOutOtherReserved() { return entry != null && entry[3].Length > 0; }
		public bool IsHijacked() { return hijacked; }
	}
}
