using System;

namespace Rational.Test.Ft.Ui
{
	public class UIColor
	{
		public static void Load() { throw new System.NotImplementedException(); }
		public static void SetColor(string key, System.Drawing.Color color) { throw new System.NotImplementedException(); }
		public static System.Drawing.Color GetColor(string key) { throw new System.NotImplementedException(); }
		public static System.Drawing.Color GetDefaultColor(string key) { throw new System.NotImplementedException(); }
		public static void Save() { throw new System.NotImplementedException(); }
	}
}
