using System;

namespace Rational.Test.Ft.Services.Ide
{
	public class AppToolService
	{
		public static bool EnsureAppToolClosed(Rational.Test.Ft.Services.Ide.IMessageDialog message, int arg1) { throw new System.NotImplementedException(); }
	}
}
