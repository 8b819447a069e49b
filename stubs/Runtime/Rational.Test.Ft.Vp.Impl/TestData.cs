using System;

namespace Rational.Test.Ft.Vp.Impl
{
	public class TestData
	{
		public object GetVPMetaData(string arg0) { throw new System.NotImplementedException(); }
	}
}
