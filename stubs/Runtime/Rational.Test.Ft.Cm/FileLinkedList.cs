using System;

namespace Rational.Test.Ft.Cm
{
	public class FileLinkedList : System.Collections.ArrayList
	{
		public void Filter(int kind) { throw new System.NotImplementedException(); }
		public void FilterZeroSize() { throw new System.NotImplementedException(); }
	}
}
