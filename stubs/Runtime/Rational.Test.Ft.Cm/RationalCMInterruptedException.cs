/*
 * An exception whose constructor ignores its argument, so the exception keeps the default message.
 */
using System;

namespace Rational.Test.Ft.Cm
{
	public class RationalCMInterruptedException : System.Exception
	{
		public RationalCMInterruptedException(object fmt) { }
	}
}
