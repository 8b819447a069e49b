// Part of the stand-in for the test engine (not the real engine): where the real engine lets
// a person record or pick something in the application under test, the stand-in takes it from
// this settings file, which the tester writes. The file is the one that the setting
// FT_ENGINE_SETTINGS names, or else engine.properties in the install folder; "key=value"
// lines:
//   record.lines      the script lines that a recording gives, separated by " ;; "
//   record.testobjects the test objects that a recording meets, "name:role" separated by ";"
//   pick.testobject   the test object that the user picks, "name:role"
//   pick.vp           the verification point that the user creates, "name:type"
//   pick.datadriven   the test objects that a data-driven command fills in,
//                     "name:role:value" separated by ";"
using System;
using System.IO;
using Rational.Test.Ft.Util;
using OperatingSystem = Rational.Test.Ft.Sys.OperatingSystem;

namespace Rational.Test.Ft.Application
{
	internal class EngineSettings
	{
		public static string Get(string key)
		{
			string file = Environment.GetEnvironmentVariable("FT_ENGINE_SETTINGS");
			if (file == null || file.Length == 0)
				file = Path.Combine(OperatingSystem.GetIvoryInstall(), "engine.properties");
			return File.Exists(file) ? Properties.Read(file).Get(key) : null;
		}

		/// <summary>
		/// The parts of a list setting; none when it is not set.
		/// </summary>
		public static string[] GetList(string key, string separator)
		{
			string value = Get(key);
			return value == null || value.Trim().Length == 0 ? new string[0] : value.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);
		}
	}
}
