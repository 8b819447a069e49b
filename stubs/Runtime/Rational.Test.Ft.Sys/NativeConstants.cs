using System;

namespace Rational.Test.Ft.Sys
{
	/// <summary>
	/// Values of the operating system's window calls.
	/// </summary>
	public class NativeConstants
	{
		public const int SW_HIDE = 0;
		public const int SW_SHOW = 5;
	}
}
