using System;

namespace Rational.Test.Ft.Services
{
	public class FtInstallOptions
	{
		public static string GetFtNetReference() { throw new System.NotImplementedException(); }
	}
}
