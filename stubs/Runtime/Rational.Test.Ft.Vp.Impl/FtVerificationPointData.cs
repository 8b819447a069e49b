using System;

namespace Rational.Test.Ft.Vp.Impl
{
	public class FtVerificationPointData
	{
		public static object Load(object vPBaselineFileName) { throw new System.NotImplementedException(); }
		public object GetVPMetaData(string arg0) { throw new System.NotImplementedException(); }
	}
}
