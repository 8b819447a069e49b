using System;

namespace Rational.Test.Ft.Cm
{
	public class FileFactory
	{
		public static FileFactory GetInstance() { throw new System.NotImplementedException(); }
		public void Register(string arg0, object arg1) { throw new System.NotImplementedException(); }
	}
}
