using System;

namespace Rational.Test.Ft.Enums
{
	public class FileType
	{
		public const int DATAPOOL = 1;
		public const int DATAPOOLTM = 2;
	}
}
