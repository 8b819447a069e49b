using System;

namespace Rational.Test.Ft
{
	public class RationalTestException : System.Exception
	{
		public RationalTestException(string errorMessage) : base(errorMessage) { }
	}
}
