using System;

namespace Rational.Test.Ft.Ui
{
	public class ScriptAssure
	{
		public int RecognitionValue { get; set; }
		public int WarningValue { get; set; }
		public void CulculateAdvancedValues() { throw new System.NotImplementedException(); }
		public int RecogThresholdValue { get; set; }
		public int RecogLastChanceValue { get; set; }
		public int RecogAmbiguousValue { get; set; }
		public int RecogWarningValue { get; set; }
		public void CulculateStandardValues() { throw new System.NotImplementedException(); }
		public bool RecognitionEnabled { get; set; }
		public bool WarningEnabled { get; set; }
		public string GetUserWarning(int number) { throw new System.NotImplementedException(); }
	}
}
