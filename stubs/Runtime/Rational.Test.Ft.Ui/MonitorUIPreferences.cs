using System;
using System.Collections;
using System.Drawing;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Ui
{
	/// <summary>
	/// The recorder monitor's settings, one shared instance read from the preferences file
	/// "ui": time stamps, help on startup, message colors and the message level filter.
	/// </summary>
	public class MonitorUIPreferences
	{
		private static readonly PreferenceFile file = new PreferenceFile("ui");
		private static MonitorUIPreferences instance;
		private readonly Hashtable values;

		private MonitorUIPreferences()
		{
			values = file.Load();
		}

		public static MonitorUIPreferences GetUIPreferences()
		{
			if (instance == null)
				instance = new MonitorUIPreferences();
			return instance;
		}

		private string Get(string key, object defaultValue)
		{
			string value = (string)values["monitor." + key];
			return value == null ? defaultValue.ToString() : value;
		}

		private void Set(string key, object value)
		{
			values["monitor." + key] = value.ToString();
		}

		public void Save()
		{
			Hashtable stored = file.Load();
			// Only the monitor's own keys: the file holds the toolbar's and the playback monitor's too.
			foreach (DictionaryEntry entry in values)
				if (((string)entry.Key).StartsWith("monitor."))
					stored[entry.Key] = entry.Value;
			file.Save(stored);
		}

		public bool IsIncludeTimeStamp() { return Boolean.Parse(Get("timestamp", GetIncludeTimeStampDefault())); }
		public bool IsShowHelpOnStartup() { return Boolean.Parse(Get("help", GetShowHelpOnStartupDefault())); }
		public Color GetErrorMessageColor() { return PreferenceFile.ToColor(Get("error.color", PreferenceFile.ToText(GetErrorMessageColorDefault()))); }
		public Color GetWarningMessageColor() { return PreferenceFile.ToColor(Get("warning.color", PreferenceFile.ToText(GetWarningMessageColorDefault()))); }
		public Color GetInfoMessageColor() { return PreferenceFile.ToColor(Get("info.color", PreferenceFile.ToText(GetInfoMessageColorDefault()))); }
		public int GetMessageLevelFilter() { return Int32.Parse(Get("level", GetMessageLevelFilterDefault())); }

		public void SetIncludeTimeStamp(bool include) { Set("timestamp", include); }
		public void SetShowHelpOnStartup(bool show) { Set("help", show); }
		public void SetErrorMessageColor(Color color) { Set("error.color", PreferenceFile.ToText(color)); }
		public void SetWarningMessageColor(Color color) { Set("warning.color", PreferenceFile.ToText(color)); }
		public void SetInfoMessageColor(Color color) { Set("info.color", PreferenceFile.ToText(color)); }
		public void SetMessageLevelFilter(int level) { Set("level", level); }

		public bool GetIncludeTimeStampDefault() { return false; }
		public bool GetShowHelpOnStartupDefault() { return true; }
		public Color GetErrorMessageColorDefault() { return Color.Red; }
		public Color GetWarningMessageColorDefault() { return Color.FromArgb(255, 128, 0); }
		public Color GetInfoMessageColorDefault() { return Color.Black; }
		public int GetMessageLevelFilterDefault() { return 2; }
	}
}
