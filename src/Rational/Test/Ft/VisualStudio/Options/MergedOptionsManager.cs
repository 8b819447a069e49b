/*
 * Gives an options dialog one front end over the table-driven merged options and several separate
 * preference stores. Options are walked with a stateful cursor: GetFirstOptionName starts a walk
 * over one category, each GetNextOptionName makes the next option current, and GetOptionType,
 * GetLabel, GetValue, GetDefault and the legal-value calls all read that current option. Methods
 * that take an option name look the option up by name on each call and do not touch the cursor.
 * The remaining methods turn highlight, playback monitor, recorder monitor and IDE mode settings
 * into plain values such as byte triples for colours, and report read or write failures through
 * the message dialog.
 */
using System;
using System.Collections;
using System.Drawing;

using Rational.Test.Ft;
using Rational.Test.Ft.Recorder;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Services.Ide;
using Rational.Test.Ft.Ui;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.VisualStudio.Options
{
   /// <summary>
	/// Interact with table-driven options mechanism, the playback monitor, recorder high-lighting, and recorder monitor.
	/// Abstract parameters when possible.
	/// </summary>
	public class MergedOptionsManager
	{
      /// <summary>
      /// Cursor over the current category's options; GetFirstOptionName must run before
      /// GetNextOptionName, or MoveNext is called on null.
      /// </summary>
      IEnumerator options;
      IEnumerator legalValues;
      /// <summary>
      /// Current option for the per-option getters; it is not cleared when GetNextOptionName
      /// returns null, so it still holds the last option.
      /// </summary>
      MergedOption opt;
      IMessageDialog messageDialog;
      IIDEModes ideModes;
      /// <summary>
      /// One instance is kept for the manager's lifetime, so both ScriptAssure conversion methods
      /// work on the same stored values.
      /// </summary>
      ScriptAssure scriptAssure = new ScriptAssure();

      public MergedOptionsManager(IMessageDialog messageDialog, IIDEModes ideModes)
      {
         this.messageDialog = messageDialog;
         this.ideModes = ideModes;
      }

      public String GetCategoryDescription(String category)
      {
         return MergedOptions.GetCategoryDescription(category);
      }

      public String GetFirstOptionName( String category )
      {
         ArrayList all = MergedOptions.GetOptions( category );
         options = all.GetEnumerator();
         
         // Restarts the walk; for a category with options A and B, the calls return A, then B,
         // then null.
         options.Reset();
         return GetNextOptionName();
      }

      public String GetNextOptionName()
      {
         if ( options.MoveNext() )
         {
            opt = (MergedOption)options.Current;
            return opt.GetName();
         }

         return null;
      }

      public int GetOptionType()
      {
         return opt.GetOptionType();
      }

      public String GetLabel()
      {
         return opt.GetLabel();
      }

      /// <summary>
      /// Answers with the option's GetDefaultValue, which is a separate call from the GetDefault
      /// used below.
      /// </summary>
      public Object GetValue()
      {
         return opt.GetDefaultValue();
      }

      public Object GetDefault()
      {
         return opt.GetDefault();
      }

      /// <summary>
      /// Returns null when the current option has no legal-value list; otherwise it starts a second
      /// cursor and returns the first value.
      /// </summary>
      public String GetFirstLegalValue()
      {
         ArrayList all = opt.GetLegalValues();
         if ( all != null )
         {
            legalValues = all.GetEnumerator();
            legalValues.Reset();
            return GetNextLegalValue();
         }

         return null;
      }

      public String GetNextLegalValue()
      {
         if ( legalValues.MoveNext() )
         {
            // ToString lets callers receive text whatever type the legal values are stored as.
            return legalValues.Current.ToString();
         }

         return null;
      }

      public void RestoreDefaultValue( String optionName )
      {
         MergedOption option = MergedOptions.GetOption( optionName );
         option.RestoreDefaultValue();
      }
      
      public bool IsDefaultValueOverridden( String optionName )
      {
         MergedOption option = MergedOptions.GetOption( optionName );
         return option.IsDefaultValueOverridden();
      }
      
      public void OverrideDefaultValue( String optionName, Object optionValue )
      {
         MergedOption option = MergedOptions.GetOption( optionName );
         option.OverrideDefaultValue(optionValue);
      }
      
      /// <summary>
      /// Returns null when the value passes, or else the message of whatever exception Validate
      /// threw, ready for display.
      /// </summary>
      public String ValidateValue( String optionName, String optionValue )
      {
         MergedOption option = MergedOptions.GetOption( optionName );
         try {
            option.Validate(optionValue);
         } catch (Exception e) {
            return e.Message;
         }

         return null;
      }
      
      public void Store()
      {
         MergedOptions.Store();
      }

      /// <summary>
      /// Sets the two standard values first, because the calculation reads them; the four advanced
      /// thresholds are read back only after it runs.
      /// </summary>
      public void ScriptAssureUpdateAdvValues(int recognitionValue, int warningValue, out int recogThresholdValue, out int recogLastChanceValue, out int recogAmbiguousValue, out int recogWarningValue)
      {
			scriptAssure.RecognitionValue = recognitionValue;
			scriptAssure.WarningValue = warningValue;
			scriptAssure.CulculateAdvancedValues();
			recogThresholdValue = scriptAssure.RecogThresholdValue;
			recogLastChanceValue = scriptAssure.RecogLastChanceValue;
			recogAmbiguousValue = scriptAssure.RecogAmbiguousValue;
			recogWarningValue = scriptAssure.RecogWarningValue;
      }

      /// <summary>
      /// Reverse of the method above: the four thresholds go in, and the two standard values plus
      /// their enabled flags come out after the calculation.
      /// </summary>
      public void ScriptAssureUpdateStdValues (out int recognitionValue, out int warningValue, int recogThresholdValue, int recogLastChanceValue, int recogAmbiguousValue, int recogWarningValue, out bool recognitionEnabled, out bool warningEnabled)
      {
			scriptAssure.RecogThresholdValue = recogThresholdValue;
			scriptAssure.RecogLastChanceValue = recogLastChanceValue;
			scriptAssure.RecogAmbiguousValue = recogAmbiguousValue;
			scriptAssure.RecogWarningValue = recogWarningValue;
			scriptAssure.CulculateStandardValues();
			recognitionValue = scriptAssure.RecognitionValue;
			warningValue = scriptAssure.WarningValue;
			recognitionEnabled = scriptAssure.RecognitionEnabled;
			warningEnabled = scriptAssure.WarningEnabled;
      }

      public String ScriptAssureGetErrorText(int number)
      {
         return scriptAssure.GetUserWarning(number);
      }

      public void SetHighlightValues(byte red, byte green, byte blue, int borderWidth, int flashSpeed, int displayTime)
      {
         // FromArgb with three components yields an opaque colour; for example, 255, 0, 0 gives
         // opaque red.
         Color borderColor = Color.FromArgb(red, green, blue);
         
			Highlight.SetOptions(borderColor, borderWidth, flashSpeed, displayTime);
      }

      public void GetHighlightValues(out byte red, out byte green, out byte blue, out int borderWidth, out int flashSpeed, out int displayTime)
      {
			// The stored colour is split into separate bytes; its alpha is not passed back.
			Color borderColor = Highlight.GetBorderColor();
			red = borderColor.R;
			green = borderColor.G;
			blue = borderColor.B;
			borderWidth = Highlight.GetBorderWidth();
			flashSpeed =  Highlight.GetFlashSpeed();
			displayTime = Highlight.GetDisplayTime();
      }

      public void GetDefaultHighlightValues(out byte red, out byte green, out byte blue, out int borderWidth, out int flashSpeed, out int displayTime)
      {
			Color borderColor = Highlight.GetBorderColorDefault();
			red = borderColor.R;
			green = borderColor.G;
			blue = borderColor.B;
			borderWidth = Highlight.GetBorderWidthDefault();
			flashSpeed =  Highlight.GetFlashSpeedDefault();
			displayTime = Highlight.GetDisplayTimeDefault();
      }

      /// <summary>
      /// Returns the current visibility and reports the default through the out parameter, so a
      /// caller can show both.
      /// </summary>
      public bool IsMonitorVisibleDuringPlayback(out bool visibleDefault)
      {
			PlaybackMonitorPreferences playMonitorPrefs = PlaybackMonitorPreferences.GetPlaybackMonitorPreferences();
			visibleDefault = PlaybackMonitorPreferences.GetVisibleDefault();
			return playMonitorPrefs.IsVisible();
      }


      public void SetMonitorVisibleDuringPlayback(bool visible)
      {
			PlaybackMonitorPreferences playMonitorPrefs = PlaybackMonitorPreferences.GetPlaybackMonitorPreferences();
			playMonitorPrefs.SetVisible(visible);
			// The preference is saved right away, unlike option overrides, which go through Store.
			playMonitorPrefs.Save();
      }

      public void GetRecorderMonitorValues(out bool displayRecorderToolbarOnly, out bool includeTimeStampInTheMessage, out bool showHelpOnStartup,
         out byte rError, out byte gError, out byte bError, out byte rWarning, out byte gWarning, out byte bWarning, out byte rInfo, out byte gInfo, out byte bInfo, out int messageLevelFilter)
      {
         // Every out value gets a fallback before the try blocks, so all of them are assigned even
         // when reading the preferences throws; for example, the message level filter stays 2.
         displayRecorderToolbarOnly = false;
			includeTimeStampInTheMessage = false; 
			showHelpOnStartup = true;
			rError = gError = bError = 0;
			rWarning = gWarning = bWarning = 0; 
			rInfo = gInfo = bInfo = 0;
			messageLevelFilter = 2;

			// Toolbar and monitor preferences are read in separate try blocks, so a failure in one
			// still lets the other be read.
			try 
			{
				ToolbarUIPreferences pref = ToolbarUIPreferences.GetToolbarUIPreferences();
				displayRecorderToolbarOnly = pref.IsVisible();
			}
			catch (Exception e)
			{
            messageDialog.ShowWarning(e.ToString());
			}
			
			try
			{
				MonitorUIPreferences uiPrefs = MonitorUIPreferences.GetUIPreferences();
				includeTimeStampInTheMessage = uiPrefs.IsIncludeTimeStamp();
			
				uiPrefs = MonitorUIPreferences.GetUIPreferences();
				showHelpOnStartup = uiPrefs.IsShowHelpOnStartup();

				Color color = uiPrefs.GetErrorMessageColor();
				rError = color.R;
				gError = color.G;
				bError = color.B;
			
				color = uiPrefs.GetWarningMessageColor();
				rWarning = color.R;
				gWarning = color.G;
				bWarning = color.B;
			
				color = uiPrefs.GetInfoMessageColor();
				rInfo = color.R;
				gInfo = color.G;
				bInfo = color.B;

				// If anything above throws, the filter and any colours not yet read keep their
				// fallbacks, and the exception text is shown as a warning.
				messageLevelFilter = uiPrefs.GetMessageLevelFilter();
			}
			catch (Exception e)
			{
            messageDialog.ShowWarning(e.ToString());
			}
      }

      public void SetRecorderMonitorValues(bool displayRecorderToolbarOnly, bool includeTimeStampInTheMessage, bool showHelpOnStartup,
         byte rError, byte gError, byte bError, byte rWarning, byte gWarning, byte bWarning, byte rInfo, byte gInfo, byte bInfo, int messageLevelFilter)
      {
			// The toolbar preference is saved in its own try block, so the monitor settings below
			// are still applied if this part fails.
			try 
			{
            ToolbarUIPreferences pref = ToolbarUIPreferences.GetToolbarUIPreferences();
            pref.SetVisible(displayRecorderToolbarOnly);
				pref.Save();
			}
			catch (Exception e)
			{
            messageDialog.ShowWarning(e.ToString());
			}
			
			try
			{
				MonitorUIPreferences.GetUIPreferences().SetIncludeTimeStamp(includeTimeStampInTheMessage);
		
				MonitorUIPreferences uiPrefs = MonitorUIPreferences.GetUIPreferences();
				uiPrefs.SetShowHelpOnStartup(showHelpOnStartup);

				Color color = Color.FromArgb(rError, gError, bError);
				uiPrefs.SetErrorMessageColor(color);
			
				color = Color.FromArgb(rWarning, gWarning, bWarning);
				uiPrefs.SetWarningMessageColor(color);
			
				color = Color.FromArgb(rInfo, gInfo, bInfo);
				uiPrefs.SetInfoMessageColor(color);

				uiPrefs.SetMessageLevelFilter(messageLevelFilter);

				// A single Save follows all the monitor setters; if any setter throws, Save is
				// skipped and only the warning is shown.
				uiPrefs.Save();
			}
			catch (Exception e)
			{
            messageDialog.ShowWarning(e.ToString());
			}
      }

      public void GetDefaultRecorderMonitorValues(out bool displayRecorderToolbarOnly, out bool includeTimeStampInTheMessage, out bool showHelpOnStartup,
         out byte rError, out byte gError, out byte bError, out byte rWarning, out byte gWarning, out byte bWarning, out byte rInfo, out byte gInfo, out byte bInfo, out int messageLevelFilter)
      {
         // Uses the same fallbacks as GetRecorderMonitorValues, but the try blocks read the
         // stores' default values instead of the current ones.
         displayRecorderToolbarOnly = false;
			includeTimeStampInTheMessage = false; 
			showHelpOnStartup = true;
			rError = gError = bError = 0;
			rWarning = gWarning = bWarning = 0; 
			rInfo = gInfo = bInfo = 0;
			messageLevelFilter = 2;

			try 
			{
            ToolbarUIPreferences pref = ToolbarUIPreferences.GetToolbarUIPreferences();
            displayRecorderToolbarOnly = pref.GetVisibleDefault();
			}
			catch (Exception e)
			{
            messageDialog.ShowWarning(e.ToString());
			}
			
			try
			{
				MonitorUIPreferences uiPrefs = MonitorUIPreferences.GetUIPreferences();
				includeTimeStampInTheMessage = uiPrefs.GetIncludeTimeStampDefault();
			
				uiPrefs = MonitorUIPreferences.GetUIPreferences();
				showHelpOnStartup = uiPrefs.GetShowHelpOnStartupDefault();

				Color color = uiPrefs.GetErrorMessageColorDefault();
				rError = color.R;
				gError = color.G;
				bError = color.B;
			
				color = uiPrefs.GetWarningMessageColorDefault();
				rWarning = color.R;
				gWarning = color.G;
				bWarning = color.B;
			
				color = uiPrefs.GetInfoMessageColorDefault();
				rInfo = color.R;
				gInfo = color.G;
				bInfo = color.B;

				messageLevelFilter = uiPrefs.GetMessageLevelFilterDefault();
			}
			catch (Exception e)
			{
            messageDialog.ShowWarning(e.ToString());
			}
      }


      /// <summary>
      /// Parameters come in the order run, record, debug, while the setters are called in the order
      /// playback, debug, record.
      /// </summary>
      public void SetIDEStateValues(int run, int record, int debug) 
      {
         ideModes.SetPlaybackValue(run);
         ideModes.SetDebugValue(debug);
         ideModes.SetRecordValue(record);
      }

      /// <summary>
      /// Reads the current values in the same run, record, debug order as the parameters.
      /// </summary>
      public void GetIDEStateValues(out int run, out int record, out int debug) 
      {
         run = ideModes.GetPlaybackValue();
         record = ideModes.GetRecordValue();
         debug = ideModes.GetDebugValue();
      }

		/// <summary>
		/// Default counterpart of GetIDEStateValues, with the same parameter order.
		/// </summary>
		public void GetIDEStateDefaults( out int run, out int record, out int debug )
		{
			run = ideModes.GetPlaybackValueDefault();
			record = ideModes.GetRecordValueDefault();
			debug = ideModes.GetDebugValueDefault();
		}

	}
}
