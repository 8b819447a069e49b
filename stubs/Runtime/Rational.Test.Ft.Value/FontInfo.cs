using System;

namespace Rational.Test.Ft.Value
{
	/// <summary>
	/// A font: its name, style (FontStyles) and size in points.
	/// </summary>
	public class FontInfo
	{
		private readonly string name;
		private readonly int style;
		private readonly int size;

		public FontInfo(string name, int style, int size)
		{
			this.name = name;
			this.style = style;
			this.size = size;
		}

		public override string ToString()
		{
			return name + "," + style + "," + size;
		}
	}
}
