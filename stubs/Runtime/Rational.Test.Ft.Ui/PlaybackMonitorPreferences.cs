using System;

namespace Rational.Test.Ft.Ui
{
	public class PlaybackMonitorPreferences
	{
		public static Rational.Test.Ft.Ui.PlaybackMonitorPreferences GetPlaybackMonitorPreferences() { throw new System.NotImplementedException(); }
		public static bool GetVisibleDefault() { throw new System.NotImplementedException(); }
		public bool IsVisible() { throw new System.NotImplementedException(); }
		public void SetVisible(bool visible) { throw new System.NotImplementedException(); }
		public void Save() { throw new System.NotImplementedException(); }
	}
}
