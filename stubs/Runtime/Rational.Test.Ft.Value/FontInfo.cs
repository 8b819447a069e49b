using System;

namespace Rational.Test.Ft.Value
{
	public class FontInfo
	{
		public FontInfo(string font, object pLAIN, int size) { }
	}
}
