using System;

namespace Rational.Test.Ft.Sys
{
	public class TestContextClient
	{
		public static void Create() { throw new System.NotImplementedException(); }
	}
}
