using System;

namespace Rational.Test.Ft.Ui
{
	public class PlaybackArgsPreferences : WindowUIPreferences
	{
		public static Rational.Test.Ft.Ui.PlaybackArgsPreferences GetPlaybackArgsPreferences() { throw new System.NotImplementedException(); }
		public object[] GetMRU() { throw new System.NotImplementedException(); }
		public string GetArgument(string scriptLoc) { throw new System.NotImplementedException(); }
		public void AddEntry(string scriptLoc, string args) { throw new System.NotImplementedException(); }
	}
}
