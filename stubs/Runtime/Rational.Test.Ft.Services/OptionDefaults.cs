using System;

namespace Rational.Test.Ft.Services
{
	public class OptionDefaults
	{
		public static object Get(string arg0) { throw new System.NotImplementedException(); }
		public static void Set(string arg0, bool automaticEnablement) { throw new System.NotImplementedException(); }
		public static void Store() { throw new System.NotImplementedException(); }
	}
}
