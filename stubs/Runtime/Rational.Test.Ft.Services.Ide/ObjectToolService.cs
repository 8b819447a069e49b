using System;

namespace Rational.Test.Ft.Services.Ide
{
	public class ObjectToolService
	{
		public static bool EnsureObjectToolClosed(Rational.Test.Ft.Services.Ide.IMessageDialog message, int arg1) { throw new System.NotImplementedException(); }
	}
}
