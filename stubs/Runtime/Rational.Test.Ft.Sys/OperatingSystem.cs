using System;

namespace Rational.Test.Ft.Sys
{
	public class OperatingSystem
	{
		/// <summary>
		/// The product's install folder: the folder that the setting FT_INSTALL_DIR names, or
		/// else the folder of this library.
		/// </summary>
		public static string GetIvoryInstall()
		{
			string folder = Environment.GetEnvironmentVariable("FT_INSTALL_DIR");
			if (folder == null || folder.Length == 0)
				folder = System.IO.Path.GetDirectoryName(typeof(OperatingSystem).Assembly.Location);
			return folder;
		}

		/// <summary>
		/// The test engine's library in the install folder.
		/// </summary>
		public static string getFTJarPath()
		{
			return System.IO.Path.Combine(GetIvoryInstall(), "rational_ft.jar");
		}
		public static void Exec(string arg0, string arg1) { throw new System.NotImplementedException(); }
		private static int foregroundLockTimeout = 200000;

		/// <summary>
		/// How long, in milliseconds, the system keeps other programs from taking the
		/// foreground; the stand-in system keeps it in memory.
		/// </summary>
		public static int GetForegroundLockTimeout() { return foregroundLockTimeout; }
		public static void SetForegroundLockTimeout(int milliseconds) { foregroundLockTimeout = milliseconds; }
		public static void ShellExecute(string fullName) { throw new System.NotImplementedException(); }
	}
}
