using System;
using Rational.Test.Ft.Application;

namespace Rational.Test.Ft.Util
{
	public class LogExtensionUtil
	{
		/// <summary>
		/// The test engine's client that serves no one datastore.
		/// </summary>
		public static rational_ft_client GetJavaServer()
		{
			return FtClientManager.GetClient("");
		}
	}
}
