using System;

namespace Rational.Test.Ft.Sys.Graphical
{
	public class FontStyles
	{
		public const int PLAIN = 1;
		public const int REGULAR = 2;
		public const int BOLD = 3;
	}
}
