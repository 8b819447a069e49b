using System;

namespace Rational.Test.Ft.Ui
{
	public class Highlight
	{
		public static void SetOptions(System.Drawing.Color borderColor, int borderWidth, int flashSpeed, int displayTime) { throw new System.NotImplementedException(); }
		public static System.Drawing.Color GetBorderColor() { throw new System.NotImplementedException(); }
		public static int GetBorderWidth() { throw new System.NotImplementedException(); }
		public static int GetFlashSpeed() { throw new System.NotImplementedException(); }
		public static int GetDisplayTime() { throw new System.NotImplementedException(); }
		public static System.Drawing.Color GetBorderColorDefault() { throw new System.NotImplementedException(); }
		public static int GetBorderWidthDefault() { throw new System.NotImplementedException(); }
		public static int GetFlashSpeedDefault() { throw new System.NotImplementedException(); }
		public static int GetDisplayTimeDefault() { throw new System.NotImplementedException(); }
	}
}
