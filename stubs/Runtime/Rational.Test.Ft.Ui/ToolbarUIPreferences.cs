using System;

namespace Rational.Test.Ft.Ui
{
	public class ToolbarUIPreferences
	{
		public static Rational.Test.Ft.Ui.ToolbarUIPreferences GetToolbarUIPreferences() { throw new System.NotImplementedException(); }
		public bool IsVisible() { throw new System.NotImplementedException(); }
		public void SetVisible(bool displayRecorderToolbarOnly) { throw new System.NotImplementedException(); }
		public void Save() { throw new System.NotImplementedException(); }
		public bool GetVisibleDefault() { throw new System.NotImplementedException(); }
	}
}
