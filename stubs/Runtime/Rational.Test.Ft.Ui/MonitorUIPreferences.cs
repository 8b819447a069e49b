using System;

namespace Rational.Test.Ft.Ui
{
	public class MonitorUIPreferences
	{
		public static Rational.Test.Ft.Ui.MonitorUIPreferences GetUIPreferences() { throw new System.NotImplementedException(); }
		public bool IsIncludeTimeStamp() { throw new System.NotImplementedException(); }
		public bool IsShowHelpOnStartup() { throw new System.NotImplementedException(); }
		public System.Drawing.Color GetErrorMessageColor() { throw new System.NotImplementedException(); }
		public System.Drawing.Color GetWarningMessageColor() { throw new System.NotImplementedException(); }
		public System.Drawing.Color GetInfoMessageColor() { throw new System.NotImplementedException(); }
		public int GetMessageLevelFilter() { throw new System.NotImplementedException(); }
		public void SetShowHelpOnStartup(bool showHelpOnStartup) { throw new System.NotImplementedException(); }
		public void SetErrorMessageColor(System.Drawing.Color color) { throw new System.NotImplementedException(); }
		public void SetWarningMessageColor(System.Drawing.Color color) { throw new System.NotImplementedException(); }
		public void SetInfoMessageColor(System.Drawing.Color color) { throw new System.NotImplementedException(); }
		public void SetMessageLevelFilter(int messageLevelFilter) { throw new System.NotImplementedException(); }
		public void Save() { throw new System.NotImplementedException(); }
		public bool GetIncludeTimeStampDefault() { throw new System.NotImplementedException(); }
		public bool GetShowHelpOnStartupDefault() { throw new System.NotImplementedException(); }
		public System.Drawing.Color GetErrorMessageColorDefault() { throw new System.NotImplementedException(); }
		public System.Drawing.Color GetWarningMessageColorDefault() { throw new System.NotImplementedException(); }
		public System.Drawing.Color GetInfoMessageColorDefault() { throw new System.NotImplementedException(); }
		public int GetMessageLevelFilterDefault() { throw new System.NotImplementedException(); }
		public void SetIncludeTimeStamp(bool includeTimeStampInTheMessage) { throw new System.NotImplementedException(); }
	}
}
