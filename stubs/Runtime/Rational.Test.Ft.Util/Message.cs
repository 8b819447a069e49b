using System;

namespace Rational.Test.Ft.Util
{
	public class Message
	{
		public static string Fmt(string arg0) { throw new System.NotImplementedException(); }
		public static string Fmt(string arg0, string firstProjName, string projName) { throw new System.NotImplementedException(); }
		public static string Fmt(string arg0, object projectName) { throw new System.NotImplementedException(); }
	}
}
