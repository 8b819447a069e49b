using System;

namespace Rational.Test.Ft.Services.Ide
{
	public class EnablerService
	{
		public static bool EnsureEnablerClosed(Rational.Test.Ft.Services.Ide.IMessageDialog message, int arg1) { throw new System.NotImplementedException(); }
	}
}
