using System;
using System.IO;
using OperatingSystem = Rational.Test.Ft.Sys.OperatingSystem;

namespace Rational.Test.Ft.Services
{
	/// <summary>
	/// The assemblies that scripts compile against: the customization assemblies in the
	/// install folder's "customization" folder, and the runtime library itself.
	/// </summary>
	public class ScriptCompile
	{
		public static string[] GetCustomizationAssemblies()
		{
			string folder = Path.Combine(OperatingSystem.GetIvoryInstall(), "customization");
			string[] assemblies = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.dll") : new string[0];
			Array.Sort(assemblies);
			return assemblies;
		}

		public static string[] GetInstallDirAssemblies()
		{
			return new string[] { FtInstallOptions.GetFtNetReference() };
		}
	}
}
