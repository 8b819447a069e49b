using System;

namespace Rational.Test.Ft.Util
{
	public class OptionManager
	{
		public static bool GetBoolean(string arg0) { throw new System.NotImplementedException(); }
		public static string GetString(string arg0) { throw new System.NotImplementedException(); }
	}
}
