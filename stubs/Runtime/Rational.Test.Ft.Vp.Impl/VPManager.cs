using System;
using System.IO;

namespace Rational.Test.Ft.Vp.Impl
{
	/// <summary>
	/// The actual results of verification points that a playback left in its log folder: one
	/// file "&lt;vp name&gt;.actual.rftvp" each.
	/// </summary>
	public class VPManager
	{
		private const string ACTUAL_SUFFIX = ".actual.rftvp";
		private static string[] names = new string[0];
		private static int next;

		/// <summary>
		/// The actual files of a log folder, sorted; none when the folder does not exist.
		/// </summary>
		public static string[] GetActualVPs(string logFolder)
		{
			if (!Directory.Exists(logFolder))
				return new string[0];
			string[] files = Directory.GetFiles(logFolder, "*" + ACTUAL_SUFFIX);
			Array.Sort(files);
			return files;
		}

		public static string GetVPNameFromActual(string actual)
		{
			string name = Path.GetFileName(actual);
			return name.EndsWith(ACTUAL_SUFFIX) ? name.Substring(0, name.Length - ACTUAL_SUFFIX.Length) : name;
		}

		public static bool HasActualVP(string logFolder)
		{
			return GetActualVPs(logFolder).Length > 0;
		}

		/// <summary>
		/// Starts the walk over the names of a log folder's verification points; null when
		/// there is none.
		/// </summary>
		public static string GetFirstActualVPName(string logFolder)
		{
			names = GetActualVPs(logFolder);
			next = 0;
			return GetNextActualVPName();
		}

		public static string GetNextActualVPName()
		{
			return next < names.Length ? GetVPNameFromActual(names[next++]) : null;
		}
	}
}
