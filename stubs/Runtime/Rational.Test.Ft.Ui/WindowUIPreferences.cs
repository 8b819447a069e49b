using System;

namespace Rational.Test.Ft.Ui
{
	public class WindowUIPreferences
	{
		public void Save() { throw new System.NotImplementedException(); }
	}
}
