/*
 * Checks the options API of the add-in object: color, highlight, monitor, IDE-state, log-type and
 * font settings are each set, read back and compared with their defaults, and the option tables
 * are walked. Several calls work on shared state rather than on arguments. GetFirstOptionName
 * starts a walk that GetNextOptionName advances, and GetDefault, GetValue and the legal-value
 * calls answer for the option the walk rests on. Persisted settings are read back from files in
 * the folder named by FT_PREFERENCES_DIR, which this class only reads.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Rational.Test.Ft.Application;
using Rational.Test.Ft.VisualStudio;
using Xunit;

namespace Tests
{
	/// <summary>
	/// There is no Dispose; tests that change shared settings, such as automatic enablement or the
	/// main window's visibility, put them back within the test body.
	/// </summary>
	public class OptionsTests
	{
		private readonly Host host = new Host();

		[Fact]
		public void ColorsAreSavedAndLoadedBack()
		{
			byte r, g, b;
			// Loading first gives a known starting point. The later load must discard the
			// in-memory 9,9,9 and bring back the saved 1,2,3, proving that the save wrote them.
			host.Rft.LoadColorPrefs();
			host.Rft.SetColor("vp.pass", 1, 2, 3);
			host.Rft.SaveColorPrefs();
			host.Rft.SetColor("vp.pass", 9, 9, 9);
			host.Rft.LoadColorPrefs();
			host.Rft.GetColor("vp.pass", out r, out g, out b);
			Assert.Equal(new byte[] { 1, 2, 3 }, new[] { r, g, b });
			host.Rft.GetDefaultColor("vp.pass", out r, out g, out b);
			// The default must stay black whatever was saved.
			Assert.Equal(new byte[] { 0, 0, 0 }, new[] { r, g, b });
		}

		[Fact]
		public void OptionTablesListOverrideStoreAndRestore()
		{
			Assert.Equal("Logging options", host.Rft.GetCategoryDescription("logging"));
			// The walk is positional: logging is expected to hold exactly two options, so a third
			// GetNextOptionName gives null.
			Assert.Equal("rt.use_default_log_info", host.Rft.GetFirstOptionName("logging"));
			Assert.Equal("rt.log_format", host.Rft.GetNextOptionName());
			// GetDefault and the legal-value calls take no option name; they answer for
			// rt.log_format because the walk now rests on it.
			Assert.Equal("html", host.Rft.GetDefault());
			Assert.Equal("html", host.Rft.GetFirstLegalValue());
			Assert.Equal("text", host.Rft.GetNextLegalValue());
			Assert.Null(host.Rft.GetNextOptionName());

			host.Rft.OverrideDefaultValue("rt.log_format", "xml");
			// Store writes the override to options.properties, which the assert after the next one
			// reads directly.
			host.Rft.Store();
			Assert.True(host.Rft.IsDefaultValueOverridden("rt.log_format"));
			Assert.Contains("rt.log_format=xml", File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("FT_PREFERENCES_DIR"), "options.properties")));
			// The walk is moved back onto rt.log_format before GetValue, which has no name
			// argument; it must now report the override.
			host.Rft.GetFirstOptionName("logging");
			host.Rft.GetNextOptionName();
			Assert.Equal("xml", host.Rft.GetValue());

			host.Rft.RestoreDefaultValue("rt.log_format");
			Assert.False(host.Rft.IsDefaultValueOverridden("rt.log_format"));
		}

		[Fact]
		public void AnIllegalValueGivesTheValidationMessage()
		{
			// Null means the value is accepted; a message string means it is refused.
			Assert.Null(host.Rft.ValidateValue("rt.max_find_wait", "30"));
			Assert.Contains("whole number", host.Rft.ValidateValue("rt.max_find_wait", "abc"));
			// The test expects the same whole-number message for 3601 as for text, while 30
			// passes.
			Assert.Contains("whole number", host.Rft.ValidateValue("rt.max_find_wait", "3601"));
			Assert.Contains("one of html, text, xml, none", host.Rft.ValidateValue("rt.log_format", "pdf"));
			Assert.Contains("true or false", host.Rft.ValidateValue("rt.dynamic_find_enable_option", "maybe"));
		}

		[Fact]
		public void RecognitionThresholdsConvertBothWays()
		{
			int threshold, lastChance, ambiguous, warning, recognition, warn;
			bool recognitionEnabled, warningEnabled;
			// The advanced values are derived from the standard values 5 and 3, and converting
			// them back must give 5 and 3 again with both enabled.
			host.Rft.ScriptAssureUpdateAdvValues(5, 3, out threshold, out lastChance, out ambiguous, out warning);
			host.Rft.ScriptAssureUpdateStdValues(out recognition, out warn, threshold, lastChance, ambiguous, warning, out recognitionEnabled, out warningEnabled);
			Assert.Equal(new[] { 5, 3 }, new[] { recognition, warn });
			Assert.True(recognitionEnabled && warningEnabled);

			// Raising last chance by one and warning by 500 leaves values that no longer convert
			// back, so both enabled flags must turn false.
			host.Rft.ScriptAssureUpdateStdValues(out recognition, out warn, threshold, lastChance + 1, ambiguous, warning + 500, out recognitionEnabled, out warningEnabled);
			Assert.False(recognitionEnabled);
			Assert.False(warningEnabled);
			Assert.Contains("last chance", host.Rft.ScriptAssureGetErrorText(1));
			// An unknown error code gives an empty string rather than throwing.
			Assert.Equal("", host.Rft.ScriptAssureGetErrorText(99));
		}

		[Fact]
		public void HighlightAndMonitorsAreStored()
		{
			byte r, g, b, re, ge, be, rw, gw, bw, ri, gi, bi;
			int width, speed, time, level;
			bool toolbar, stamp, help, visibleDefault;
			// Arguments are three color bytes, then width, speed and time, in the same order as
			// the getter's out parameters.
			host.Rft.SetHighlightValues(10, 20, 30, 4, 5, 6);
			host.Rft.GetHighlightValues(out r, out g, out b, out width, out speed, out time);
			Assert.Equal(new[] { 10, 20, 30, 4, 5, 6 }, new[] { r, g, b, width, speed, time });
			host.Rft.GetDefaultHighlightValues(out r, out g, out b, out width, out speed, out time);
			// Only color and width of the defaults are checked: red at width 3.
			Assert.Equal(new[] { 255, 0, 0, 3 }, new[] { r, g, b, width });

			host.Rft.SetMonitorVisibleDuringPlayback(false);
			// The return value is the current setting and the out parameter is the default, so the
			// two can differ.
			Assert.False(host.Rft.IsMonitorVisibleDuringPlayback(out visibleDefault));
			Assert.True(visibleDefault);

			// The three flags are followed by three color triples (re/ge/be, rw/gw/bw, ri/gi/bi)
			// and then the level, matching the getter's out parameters.
			host.Rft.SetRecorderMonitorValues(true, true, false, 1, 2, 3, 4, 5, 6, 7, 8, 9, 1);
			host.Rft.GetRecorderMonitorValues(out toolbar, out stamp, out help, out re, out ge, out be, out rw, out gw, out bw, out ri, out gi, out bi, out level);
			Assert.Equal(new[] { true, true, false }, new[] { toolbar, stamp, help });
			Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 1 }, new int[] { re, ge, be, rw, gw, bw, ri, gi, bi, level });
			host.Rft.GetDefaultRecorderMonitorValues(out toolbar, out stamp, out help, out re, out ge, out be, out rw, out gw, out bw, out ri, out gi, out bi, out level);
			Assert.Equal(new[] { false, false, true }, new[] { toolbar, stamp, help });
			Assert.Equal(2, level);

			// Set again, each value sticks: the monitor's save keeps to its own.
			host.Rft.SetMonitorVisibleDuringPlayback(true);
			host.Rft.SetRecorderMonitorValues(false, true, false, 1, 2, 3, 4, 5, 6, 7, 8, 9, 1);
			Assert.True(host.Rft.IsMonitorVisibleDuringPlayback(out visibleDefault));
			host.Rft.GetRecorderMonitorValues(out toolbar, out stamp, out help, out re, out ge, out be, out rw, out gw, out bw, out ri, out gi, out bi, out level);
			Assert.False(toolbar);
		}

		[Fact]
		public void IdeStatesAreStoredAndActOnTheMainWindow()
		{
			int run, record, debug;
			// Run, record and debug states are set; only record differs from the defaults 1, 1, 2
			// checked next.
			host.Rft.SetIDEStateValues(1, 3, 2);
			host.Rft.GetIDEStateValues(out run, out record, out debug);
			Assert.Equal(new[] { 1, 3, 2 }, new[] { run, record, debug });
			host.Rft.GetIDEStateDefaults(out run, out record, out debug);
			Assert.Equal(new[] { 1, 1, 2 }, new[] { run, record, debug });

			// The handle is turned back into its Form so WindowState can be read;
			// Control.FromHandle gives a Form only because the main window is a WinForms control
			// in this process.
			Form main = (Form)Control.FromHandle(host.Dte.Api.MainWindow.HWnd);
			host.Rft.SetToPlaybackMode();
			// Under the states set above, playback mode must minimize the main window and
			// after-playback mode must restore it.
			Assert.Equal(FormWindowState.Minimized, main.WindowState);
			host.Rft.SetToAfterPlaybackMode();
			Assert.Equal(FormWindowState.Normal, main.WindowState);

			// With the debug state changed and SetDebug(true), playback must hide the window
			// instead. The window is shown first so the hiding can be observed, and it is hidden
			// again at the end.
			host.Rft.SetIDEStateValues(1, 3, 4);
			host.Rft.SetDebug(true);
			main.Show();
			host.Rft.SetToPlaybackMode();
			Assert.False(main.Visible);
			host.Rft.SetToAfterPlaybackMode();
			Assert.True(main.Visible);
			main.Hide();
		}

		[Fact]
		public void LogTypeWarningAndAutomaticEnablementAreStored()
		{
			bool value;
			host.Rft.SetTmLogTypeWarning(true);
			host.Rft.GetTmLogTypeWarning(out value);
			Assert.True(value);
			host.Rft.SetTmLogTypeWarning(false);
			host.Rft.GetTmLogTypeWarning(out value);
			Assert.False(value);

			host.Rft.SetAutomaticEnablement(false);
			host.Rft.GetAutomaticEnablement(out value);
			Assert.False(value);
			host.Rft.GetDefaultAutomaticEnablement(out value);
			Assert.False(value);
			// Re-enabling puts back the shared setting that this test turned off.
			host.Rft.SetAutomaticEnablement(true);
		}

		[Fact]
		public void FontsReachTheEngineClients()
		{
			// A client is fetched first so the font calls have one to reach. The banner entry is
			// expected to follow the dialog font: Arial 9 gives Arial,1,10.
			FtClientManager.GetClient("");
			host.Rft.SetDialogFont("Arial", 9);
			host.Rft.SetOMEFont("Courier", 11);
			string fonts = File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("FT_PREFERENCES_DIR"), "fonts.properties"));
			Assert.Contains("dialog=Arial,0,9", fonts);
			Assert.Contains("banner=Arial,1,10", fonts);
			Assert.Contains("ome=Courier,0,11", fonts);
		}

		[Fact]
		public void FontsSetBeforeTheEngineStartsReachIt()
		{
			// The font is set before the engine is brought up by EditApplications. Closing the
			// application tool with Yes must still leave the earlier font in fonts.properties.
			host.Rft.SetDialogFont("Verdana", 8);
			host.Rft.EditApplications();
			Dialogs.Answer(delegate { host.Rft.EnsureAppToolClosed(); }, "Yes");
			string fonts = File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("FT_PREFERENCES_DIR"), "fonts.properties"));
			Assert.Contains("dialog=Verdana,0,8", fonts);
		}
	}
}
