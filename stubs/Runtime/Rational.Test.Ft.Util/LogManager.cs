using System;

namespace Rational.Test.Ft.Util
{
	public class LogManager
	{
		public static bool HasLog(string fullName) { throw new System.NotImplementedException(); }
		public static object GetLogFile(string logFolderName) { throw new System.NotImplementedException(); }
		public static void openLog(object logFile) { throw new System.NotImplementedException(); }
		public static object GetDatastoreFromLog(string fullName) { throw new System.NotImplementedException(); }
		public static bool RemoveLogAssets(string log) { throw new System.NotImplementedException(); }
	}
}
