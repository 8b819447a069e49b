using System;
using System.Collections;

namespace Rational.Test.Ft.Ui
{
	/// <summary>
	/// The playback arguments used last: the one of each script and the most recent ones, at
	/// most ten, newest first.
	/// </summary>
	public class PlaybackArgsPreferences : WindowUIPreferences
	{
		private const int MRU_SIZE = 10;

		private PlaybackArgsPreferences() : base("playbackargs") { }

		public static PlaybackArgsPreferences GetPlaybackArgsPreferences()
		{
			return new PlaybackArgsPreferences();
		}

		public object[] GetMRU()
		{
			ArrayList recent = new ArrayList();
			for (int i = 0; values.ContainsKey("mru." + i); i++)
				recent.Add(values["mru." + i]);
			return recent.ToArray();
		}

		public string GetArgument(string script)
		{
			return (string)values["script." + script];
		}

		public void AddEntry(string script, string arguments)
		{
			values["script." + script] = arguments;
			ArrayList recent = new ArrayList(GetMRU());
			recent.Remove(arguments);
			recent.Insert(0, arguments);
			for (int i = 0; i < Math.Min(recent.Count, MRU_SIZE); i++)
				values["mru." + i] = recent[i];
		}
	}
}
