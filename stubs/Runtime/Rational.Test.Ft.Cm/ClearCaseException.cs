/*
 * An exception that carries only a message.
 */
using System;

namespace Rational.Test.Ft.Cm
{
	public class ClearCaseException : System.Exception
	{
		public ClearCaseException(string message) : base(message) { }
	}
}
