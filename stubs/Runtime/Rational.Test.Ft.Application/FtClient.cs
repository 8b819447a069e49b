using System;

namespace Rational.Test.Ft.Application
{
	public class FtClient
	{
		public void RecreateHelper(string sNewScriptName) { throw new System.NotImplementedException(); }
	}
}
