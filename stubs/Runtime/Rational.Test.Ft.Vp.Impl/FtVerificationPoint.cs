using System;

namespace Rational.Test.Ft.Vp.Impl
{
	public class FtVerificationPoint
	{
		public static object GetVPBaselineFileName(string dataStorePath, string scriptName, string vpName) { throw new System.NotImplementedException(); }
		public static string[] VerificationPointType { get; set; }
	}
}
