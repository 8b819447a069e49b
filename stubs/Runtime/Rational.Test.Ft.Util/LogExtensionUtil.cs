using System;

namespace Rational.Test.Ft.Util
{
	public class LogExtensionUtil
	{
		public static Rational.Test.Ft.Application.rational_ft_client GetJavaServer() { throw new System.NotImplementedException(); }
	}
}
