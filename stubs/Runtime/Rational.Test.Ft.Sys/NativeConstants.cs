using System;

namespace Rational.Test.Ft.Sys
{
	public class NativeConstants
	{
		public const int SW_SHOW = 1;
		public const int SW_HIDE = 2;
	}
}
