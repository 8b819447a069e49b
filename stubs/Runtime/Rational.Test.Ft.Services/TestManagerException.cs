using System;

namespace Rational.Test.Ft.Services
{
	public class TestManagerException : System.Exception
	{
	}
}
