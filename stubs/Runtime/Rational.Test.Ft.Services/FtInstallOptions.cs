using System;
using OperatingSystem = Rational.Test.Ft.Sys.OperatingSystem;

namespace Rational.Test.Ft.Services
{
	public class FtInstallOptions
	{
		/// <summary>
		/// The runtime library that scripts reference, in the install folder.
		/// </summary>
		public static string GetFtNetReference()
		{
			return System.IO.Path.Combine(OperatingSystem.GetIvoryInstall(), "rational_ft.dll");
		}
	}
}
