using System;

namespace Rational.Test.Ft.Sys
{
	public class SpyValue
	{
		public static Rational.Test.Ft.Sys.SpyValue pool { get; set; }
		public object Get(string lASTRATIONALIDEMAILSLOTID_KEY) { throw new System.NotImplementedException(); }
		public void Put(string lASTRATIONALIDEMAILSLOTID_KEY, int arg1) { throw new System.NotImplementedException(); }
	}
}
