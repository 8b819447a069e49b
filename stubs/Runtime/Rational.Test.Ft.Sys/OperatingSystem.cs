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
		/// <summary>
		/// Runs a command line in a folder. The Windows programs that the add-in runs are not
		/// on this system: as with ShellExecute, the stand-in reports what it would run.
		/// </summary>
		public static void Exec(string commandLine, string folder)
		{
			System.Console.WriteLine("shell: ran " + commandLine + " in " + folder);
		}
		private static int foregroundLockTimeout = 200000;

		/// <summary>
		/// How long, in milliseconds, the system keeps other programs from taking the
		/// foreground; the stand-in system keeps it in memory.
		/// </summary>
		public static int GetForegroundLockTimeout() { return foregroundLockTimeout; }
		public static void SetForegroundLockTimeout(int milliseconds) { foregroundLockTimeout = milliseconds; }
		/// <summary>
		/// Opens a file with the program that the system associates with it. The system's
		/// shell is not rebuilt here: the stand-in reports the file it was asked to open.
		/// </summary>
		public static void ShellExecute(string file)
		{
			System.Console.WriteLine("shell: opened " + file);
		}
	}
}
