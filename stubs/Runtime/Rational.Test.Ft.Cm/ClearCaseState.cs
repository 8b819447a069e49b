using System;

namespace Rational.Test.Ft.Cm
{
	/// <summary>
	/// The source-control state of a path when it was asked for. The version-control stand-in
	/// has one user and one view, the folders it controls.
	/// </summary>
	public class ClearCaseState
	{
		private readonly string[] entry;

		internal ClearCaseState(string[] entry)
		{
			this.entry = entry;
		}

		public bool IsUnderCM() { return entry != null; }
		public bool IsInView() { return entry != null; }
		public bool IsCheckedOutSelf() { return entry != null && entry[1].Length > 0; }
		public bool IsCheckedOutSelfReserved() { return entry != null && entry[1] == "reserved"; }
		public bool IsCheckedOutOtherReserved() { return false; }
		public bool IsHijacked() { return entry != null && entry[2] == "true"; }
	}
}
