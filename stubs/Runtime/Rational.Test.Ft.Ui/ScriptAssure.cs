using System;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Ui
{
	/// <summary>
	/// The recognition thresholds of playback. The two standard values (recognition and
	/// warning level, 0 to 10) give the four advanced thresholds; advanced thresholds give back
	/// the standard values, each marked enabled only where the thresholds are exactly what
	/// that standard value gives.
	/// </summary>
	public class ScriptAssure
	{
		private const int STEP = 1000;

		public int RecognitionValue { get; set; }
		public int WarningValue { get; set; }
		public int RecogThresholdValue { get; set; }
		public int RecogLastChanceValue { get; set; }
		public int RecogAmbiguousValue { get; set; }
		public int RecogWarningValue { get; set; }
		public bool RecognitionEnabled { get; set; }
		public bool WarningEnabled { get; set; }

		public void CulculateAdvancedValues()
		{
			RecogThresholdValue = RecognitionValue * STEP;
			RecogLastChanceValue = RecognitionValue * STEP + 10 * STEP;
			RecogAmbiguousValue = RecognitionValue * STEP / 10 + STEP;
			RecogWarningValue = WarningValue * STEP;
		}

		public void CulculateStandardValues()
		{
			RecognitionValue = RecogThresholdValue / STEP;
			WarningValue = RecogWarningValue / STEP;
			RecognitionEnabled = RecogThresholdValue == RecognitionValue * STEP
				&& RecogLastChanceValue == RecognitionValue * STEP + 10 * STEP
				&& RecogAmbiguousValue == RecognitionValue * STEP / 10 + STEP;
			WarningEnabled = RecogWarningValue == WarningValue * STEP;
		}

		/// <summary>
		/// The text of a threshold warning by its number; empty for an unknown number.
		/// </summary>
		public string GetUserWarning(int number)
		{
			return number >= 1 && number <= 3 ? Message.Fmt("scriptassure.warning." + number) : "";
		}
	}
}
