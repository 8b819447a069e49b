using System;
using System.Collections;
using System.Drawing;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Ui
{
	/// <summary>
	/// The colors of the user interface by key, loaded from and saved to the preferences file
	/// "colors"; a key without a color of its own shows black.
	/// </summary>
	public class UIColor
	{
		private static readonly PreferenceFile file = new PreferenceFile("colors");
		private static Hashtable colors = new Hashtable();

		public static void Load()
		{
			colors = file.Load();
		}

		public static void Save()
		{
			file.Save(colors);
		}

		public static void SetColor(string key, Color color)
		{
			colors[key] = PreferenceFile.ToText(color);
		}

		public static Color GetColor(string key)
		{
			string text = (string)colors[key];
			return text == null ? GetDefaultColor(key) : PreferenceFile.ToColor(text);
		}

		public static Color GetDefaultColor(string key)
		{
			return Color.Black;
		}
	}
}
