using System;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Ui
{
	/// <summary>
	/// Whether the recorder shows its toolbar only, kept in the preferences file "ui".
	/// </summary>
	public class ToolbarUIPreferences
	{
		private static readonly PreferenceFile file = new PreferenceFile("ui");
		private bool visible;

		public static ToolbarUIPreferences GetToolbarUIPreferences()
		{
			ToolbarUIPreferences prefs = new ToolbarUIPreferences();
			prefs.visible = Boolean.Parse(file.Get("recorder.toolbar.visible", "" + prefs.GetVisibleDefault()));
			return prefs;
		}

		public bool GetVisibleDefault() { return false; }
		public bool IsVisible() { return visible; }
		public void SetVisible(bool visible) { this.visible = visible; }

		public void Save()
		{
			file.Set("recorder.toolbar.visible", visible);
		}
	}
}
