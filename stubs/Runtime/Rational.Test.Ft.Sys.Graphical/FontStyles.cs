using System;

namespace Rational.Test.Ft.Sys.Graphical
{
	public class FontStyles
	{
		public const int PLAIN = 0;
		public const int REGULAR = PLAIN;
		public const int BOLD = 1;
	}
}
