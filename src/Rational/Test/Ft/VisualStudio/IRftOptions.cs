using System;
using System.Runtime.InteropServices;

namespace Rational.Test.Ft.VisualStudio
{
	/// <summary>
	/// Interface for the rft_opt automation component.
	/// </summary>
	[Guid("96199F43-B944-40a2-ADAD-EB0C7E7A30EE")]
	public interface IRftOptions
	{
		/// <summary>
		/// Loads color preferences.
		/// </summary>
		void LoadColorPrefs();
		/// <summary>
		/// Set color value of object/action.
		/// </summary>
		void SetColor(string key, byte red, byte green, byte blue);
		/// <summary>
		/// Get color value of object/action.
		/// </summary>
		void GetColor(string key, out byte red, out byte green, out byte blue);
		/// <summary>
		/// Gets the default color for specified key.
		/// </summary>
		void GetDefaultColor(string key, out byte red, out byte green, out byte blue);
		/// <summary>
		/// Store color preferences.
		/// </summary>
		void SaveColorPrefs();
		/// <summary>
		/// Ask for option category descriptiveness
		/// </summary>
		string GetCategoryDescription(string category);
		/// <summary>
		/// Ask for the first option in the given Option category.
		/// </summary>
		string GetFirstOptionName(string category);
		/// <summary>
		/// Ask for next Option in ordered list for a Option category.
		/// </summary>
		string GetNextOptionName();
		/// <summary>
		/// Ask for the type of current Option.
		/// </summary>
		int GetOptionType();
		/// <summary>
		/// Ask for Option label.
		/// </summary>
		string GetLabel();
		/// <summary>
		/// Ask for default value for current Option.
		/// </summary>
		object GetValue();
		/// <summary>
		/// optimisation of GetValue and GetDefault
		/// </summary>
		object GetDefault();
		/// <summary>
		/// For Options with limited list of valid Option values, 
		/// ask for the first possible value in the list.
		/// </summary>
		string GetFirstLegalValue();
		/// <summary>
		/// For Options with limited list of valid Option values, 
		/// ask for the next possible value in the list.
		/// </summary>
		string GetNextLegalValue();
		/// <summary>
		/// Ask to restore the default value of the given option to internal default.
		/// </summary>
		void RestoreDefaultValue(string option);
		/// <summary>
		/// Check if the given option has its default value overriden by user.
		/// </summary>
		bool IsDefaultValueOverridden(string option);
		/// <summary>
		/// Override the default value of given option.
		/// </summary>
		void OverrideDefaultValue(string option, object optionvalue);
		/// <summary>
		/// Validate the option value in type. Return an error text if fails, null otherwise.
		/// </summary>
		string ValidateValue(string option, string optionvalue);

		/// <summary>
		/// Store the Option values based on current environment
		/// </summary>
		void Store();
		/// <summary>
		/// Updates those options not shown in standard page
		/// </summary>
		void ScriptAssureUpdateAdvValues(int recognitionValue, int warningValue, 
			out int recogThresholdValue, out int recogLastChanceValue, out int recogAmbiguousValue, 
			out int recogWarningValue);

		/// <summary>
		/// Updates those options that are shown in standard page
		/// </summary>
		void ScriptAssureUpdateStdValues(out int recognitionValue, out int warningValue, 
			int recogThresholdValue, int recogLastChanceValue, int recogAmbiguousValue, 
			int recogWarningValue, out bool recognitionEnabled, out bool warningEnabled);

		/// <summary>
		/// Returns the error text displayed in status bar.
		/// </summary>
		string ScriptAssureGetErrorText(int number);

		/// <summary>
		/// Sets Highlight options.
		/// </summary>
		void SetHighlightValues(byte red, byte green, byte blue, int borderWidth, int flashSpeed, int displayTime);

		/// <summary>
		/// Gets Highlight options.
		/// </summary>
		void GetHighlightValues(out byte red, out byte green, out byte blue, out int borderWidth, out int flashSpeed, out int displayTime);

		/// <summary>
		/// Gets default Highlight options.
		/// </summary>
		void GetDefaultHighlightValues(out byte red, out byte green, out byte blue, out int borderWidth, out int flashSpeed, out int displayTime);

		/// <summary>
		/// Gets Monitor options.
		/// </summary>
		bool IsMonitorVisibleDuringPlayback(out bool visibleDefault);

		/// <summary>
		/// Sets Monitor options.
		/// </summary>
		void SetMonitorVisibleDuringPlayback(bool visible);

		/// <summary>
		/// Set recorder monitor values.
		/// </summary>
		void SetRecorderMonitorValues(bool displayRecorderToolbarOnly, bool includeTimeStampInTheMessage, bool showHelpOnStartup,
			byte rError, byte gError, byte bError, byte rWarning, byte gWarning, byte bWarning, byte rInfo, byte gInfo, byte bInfo, int messageLevelFilter);

		/// <summary>
		/// Get recorder monitor values.
		/// </summary>
		void GetRecorderMonitorValues(out bool displayRecorderToolbarOnly, out bool includeTimeStampInTheMessage, out bool showHelpOnStartup,
			out byte rError, out byte gError, out byte bError, out byte rWarning, out byte gWarning, out byte bWarning, out byte rInfo, out byte gInfo, out byte bInfo, out int messageLevelFilter);

		/// <summary>
		/// Get default recorder monitor values.
		/// </summary>
		void GetDefaultRecorderMonitorValues(out bool displayRecorderToolbarOnly, out bool includeTimeStampInTheMessage, out bool showHelpOnStartup,
			out byte rError, out byte gError, out byte bError, out byte rWarning, out byte gWarning, out byte bWarning, out byte rInfo, out byte gInfo, out byte bInfo, out int messageLevelFilter);

		/// <summary>
		/// Set recorder IDE state values.
		/// </summary>
		void SetIDEStateValues(int run, int record, int debug);

		/// <summary>
		/// Get recorder IDE state values.
		/// </summary>
		void GetIDEStateValues(out int run, out int record, out int debug);

		/// <summary>
		/// Get recorder IDE state default values.
		/// </summary>
		void GetIDEStateDefaults(out int run, out int record, out int debug);

		/// <summary>
		/// Get teh tm log type warning flag. see Bug 31745.
		/// </summary>
		void GetTmLogTypeWarning(out bool bValue);

		/// <summary>
		/// Set the tm log type warning flag. see Bug 31745.
		/// </summary>
		void SetTmLogTypeWarning(bool bValue);

		/// <summary>
		/// get the default value for Automatic Enablement option.
		/// </summary>
		void GetDefaultAutomaticEnablement(out bool automaticEnablement);

		/// <summary>
		/// get the value for Automatic Enablement option.
		/// </summary>
		void GetAutomaticEnablement(out bool automaticEnablement);

		/// <summary>
		/// set the Automatic Enablement.
		/// </summary>
		void SetAutomaticEnablement(bool automaticEnablement);
	}
}
