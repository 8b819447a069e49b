using System;
using System.IO;
using Rational.Test.Ft.Application;
using Rational.Test.Ft.Script.Impl;

namespace Rational.Test.Ft.Util
{
	/// <summary>
	/// Playback logs: a log is a folder that holds its log file, log.txt, with the actual
	/// results of its verification points and its screen snapshots beside it.
	/// </summary>
	public class LogManager
	{
		public const string LOG_FILE = "log.txt";

		public static bool HasLog(string logFolder)
		{
			return System.IO.File.Exists(GetLogFile(logFolder));
		}

		public static string GetLogFile(string logFolder)
		{
			return Path.Combine(logFolder, LOG_FILE);
		}

		/// <summary>
		/// Opens a log in the engine's log viewer; the stand-in's viewer reports it.
		/// </summary>
		public static void openLog(string logFile)
		{
			System.Console.WriteLine("engine log viewer: opened " + logFile);
		}

		public static string GetDatastoreFromLog(string logFolder)
		{
			return DatastoreDefinition.GetDatastorePathForFile(new FileInfo(logFolder));
		}

		/// <summary>
		/// Deletes a log with everything in its folder.
		/// </summary>
		public static bool RemoveLogAssets(string logFolder)
		{
			if (!Directory.Exists(logFolder))
				return false;
			Directory.Delete(logFolder, true);
			return true;
		}
	}
}
