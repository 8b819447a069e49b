using System;

namespace Rational.Test.Ft.Services
{
	public class MergedOptions
	{
		public static Rational.Test.Ft.Services.MergedOption GetOption(string arg0) { throw new System.NotImplementedException(); }
		public static void Store() { throw new System.NotImplementedException(); }
		public static string GetCategoryDescription(string category) { throw new System.NotImplementedException(); }
		public static System.Collections.ArrayList GetOptions(string category) { throw new System.NotImplementedException(); }
	}
}
