using System;
using System.Drawing;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Ui
{
	/// <summary>
	/// How the recorder highlights a test object: border color and width, flash speed and
	/// display time, kept in the preferences file "highlight".
	/// </summary>
	public class Highlight
	{
		private static readonly PreferenceFile file = new PreferenceFile("highlight");

		public static void SetOptions(Color borderColor, int borderWidth, int flashSpeed, int displayTime)
		{
			System.Collections.Hashtable values = file.Load();
			values["border.color"] = PreferenceFile.ToText(borderColor);
			values["border.width"] = borderWidth;
			values["flash.speed"] = flashSpeed;
			values["display.time"] = displayTime;
			file.Save(values);
		}

		public static Color GetBorderColor() { return PreferenceFile.ToColor(file.Get("border.color", PreferenceFile.ToText(GetBorderColorDefault()))); }
		public static int GetBorderWidth() { return Int32.Parse(file.Get("border.width", "" + GetBorderWidthDefault())); }
		public static int GetFlashSpeed() { return Int32.Parse(file.Get("flash.speed", "" + GetFlashSpeedDefault())); }
		public static int GetDisplayTime() { return Int32.Parse(file.Get("display.time", "" + GetDisplayTimeDefault())); }
		public static Color GetBorderColorDefault() { return Color.Red; }
		public static int GetBorderWidthDefault() { return 3; }
		public static int GetFlashSpeedDefault() { return 5; }
		public static int GetDisplayTimeDefault() { return 3; }
	}
}
