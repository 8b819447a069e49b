using System;

namespace Rational.Test.Ft.Cm
{
	public class ClearCaseState
	{
		public bool IsUnderCM() { throw new System.NotImplementedException(); }
		public bool IsCheckedOutSelf() { throw new System.NotImplementedException(); }
		public bool IsInView() { throw new System.NotImplementedException(); }
		public bool IsCheckedOutOtherReserved() { throw new System.NotImplementedException(); }
		public bool IsHijacked() { throw new System.NotImplementedException(); }
		public bool IsCheckedOutSelfReserved() { throw new System.NotImplementedException(); }
	}
}
