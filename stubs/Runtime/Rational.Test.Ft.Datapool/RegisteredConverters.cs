using System;

namespace Rational.Test.Ft.Datapool
{
	public class RegisteredConverters
	{
		public static object Copy(object cellValue) { throw new System.NotImplementedException(); }
	}
}
