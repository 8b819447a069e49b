using System;

namespace Rational.Test.Ft.Services
{
	public class ScriptCompile
	{
		public static string[] GetCustomizationAssemblies() { throw new System.NotImplementedException(); }
		public static string[] GetInstallDirAssemblies() { throw new System.NotImplementedException(); }
	}
}
