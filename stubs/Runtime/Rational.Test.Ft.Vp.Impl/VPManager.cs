using System;

namespace Rational.Test.Ft.Vp.Impl
{
	public class VPManager
	{
		public static bool HasActualVP(string logFolderName) { throw new System.NotImplementedException(); }
		public static string GetFirstActualVPName(string logFolderName) { throw new System.NotImplementedException(); }
		public static string GetNextActualVPName() { throw new System.NotImplementedException(); }
		public static string GetVPNameFromActual(string vpActual) { throw new System.NotImplementedException(); }
		public static string[] GetActualVPs(string fileSystemItem) { throw new System.NotImplementedException(); }
	}
}
