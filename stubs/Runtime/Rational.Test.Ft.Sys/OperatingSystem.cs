using System;

namespace Rational.Test.Ft.Sys
{
	public class OperatingSystem
	{
		public static string GetIvoryInstall() { throw new System.NotImplementedException(); }
		public static object getFTJarPath() { throw new System.NotImplementedException(); }
		public static void Exec(string arg0, string arg1) { throw new System.NotImplementedException(); }
		public static int GetForegroundLockTimeout() { throw new System.NotImplementedException(); }
		public static void SetForegroundLockTimeout(int arg0) { throw new System.NotImplementedException(); }
		public static void ShellExecute(string fullName) { throw new System.NotImplementedException(); }
	}
}
