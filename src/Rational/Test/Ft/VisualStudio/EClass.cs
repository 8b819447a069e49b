using System;

namespace Rational.Test.Ft.VisualStudio
{
	public class EClass
	{
		public const int FOLDER = 1;
		public const int TESTFILE = 2;
		public const int TESTSCRIPT = 3;
		public const int TESTDATASTORE = 4;
	}
}
