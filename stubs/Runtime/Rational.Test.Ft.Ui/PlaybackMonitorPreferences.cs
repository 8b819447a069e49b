using System;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Ui
{
	/// <summary>
	/// Whether the playback monitor shows during playback, kept in the preferences file "ui".
	/// </summary>
	public class PlaybackMonitorPreferences
	{
		private static readonly PreferenceFile file = new PreferenceFile("ui");
		private bool visible;

		public static PlaybackMonitorPreferences GetPlaybackMonitorPreferences()
		{
			PlaybackMonitorPreferences prefs = new PlaybackMonitorPreferences();
			prefs.visible = Boolean.Parse(file.Get("playback.monitor.visible", "" + GetVisibleDefault()));
			return prefs;
		}

		public static bool GetVisibleDefault() { return true; }
		public bool IsVisible() { return visible; }
		public void SetVisible(bool visible) { this.visible = visible; }

		public void Save()
		{
			file.Set("playback.monitor.visible", visible);
		}
	}
}
