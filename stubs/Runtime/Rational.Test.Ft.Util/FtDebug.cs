using System;

namespace Rational.Test.Ft.Util
{
	public class FtDebug
	{
		public FtDebug(string arg0) { }
		public const bool DEBUG = false;
		public void debug(string arg0) { throw new System.NotImplementedException(); }
		public void Verbose(string arg0) { throw new System.NotImplementedException(); }
		public void Error(string arg0, System.Exception e) { throw new System.NotImplementedException(); }
		public void Debug(string arg0) { throw new System.NotImplementedException(); }
		public void verbose(string arg0) { throw new System.NotImplementedException(); }
	}
}
