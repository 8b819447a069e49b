using System;

namespace Rational.Test.Ft.Services
{
	public class TestManagerException : System.Exception
	{
		public TestManagerException(string message) : base(message) { }
	}
}
