/*
 * Tests the add-in's tools, first-run environment setup and the callbacks the engine makes into
 * the IDE. The first test checks that opening a tool asks to close the other one, answering each
 * prompt with Yes or No. The second resets the first-run options and reads engine.properties in
 * the folder that FT_PREFERENCES_DIR names. The third takes the IDE object registered with the
 * running test context, calls its methods, and checks the effects on documents, files, the host's
 * output and the console.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.VisualStudio;
using Xunit;

namespace Tests
{
	public class EngineTests
	{
		private readonly Host host = new Host();

		[Fact]
		public void ToolsOpenAfterTheOthersAreClosed()
		{
			// Counted before, and compared at the end to show that no progress window is left
			// open.
			int waiting = Dialogs.ProgressWindows();
			host.Rft.EditApplications();
			// The configuration tool is open, so enabling asks to close it; answering No leaves it
			// open.
			string seen = Dialogs.Answer(delegate { host.Rft.EnableEnvironment(); }, "No");
			Assert.Contains("application configuration tool is open", seen);
			// Declining the prompt makes the check return false.
			Dialogs.Answer(delegate { Assert.False(host.Rft.EnsureAppToolClosed()); }, "No");
			// Answering Yes closes the configuration tool, so the next check returns true with no
			// prompt.
			Dialogs.Answer(delegate { host.Rft.EnableEnvironment(); }, "Yes");
			Assert.True(host.Rft.EnsureAppToolClosed());
			seen = Dialogs.Answer(delegate { host.Rft.ConfigureObjectProperties(); }, "Yes");
			Assert.Contains("environment enabler is open", seen);
			// After Inspect, editing applications reports that the object library tool is open.
			host.Rft.Inspect();
			seen = Dialogs.Answer(delegate { host.Rft.EditApplications(); }, "Yes");
			Assert.Contains("object library tool is open", seen);
			Dialogs.Answer(delegate { Assert.True(host.Rft.EnsureAppToolClosed()); }, "Yes");
			Assert.EndsWith("rational_ft.dll", host.Rft.GetFtNetReference());
			// Each tool told the IDE that it was up.
			Assert.Equal(waiting, Dialogs.ProgressWindows());
		}

		[Fact]
		public void DefaultEnvironmentsAreEnabledOnTheFirstRun()
		{
			// Restoring the option's default and turning off the JRE preference make the next call
			// behave as on a first run.
			MergedOptions.GetOption("rt.enable_default_environments").RestoreDefaultValue();
			PreferenceStore.GetPreferenceStore().SetValue("DefaultJREIsEnabled", false);
			// No answers are given, so any dialog that opens is closed and makes the call throw.
			Dialogs.Answer(delegate { host.Rft.EnableDefaultEnvironments(); });
			string engine = File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("FT_PREFERENCES_DIR"), "engine.properties"));
			Assert.Contains("enabled.jre=True", engine);
			Assert.Contains("enabled.Web Browser=True", engine);
			Assert.False((bool)MergedOptions.GetOption("rt.enable_default_environments").GetDefaultValue());
		}

		[Fact]
		public void TheEnginesCallbacksActOnTheIde()
		{
			ide engineSide = null;
			// The last registered object is kept.
			foreach (object registered in TestContext.GetRunningTestContext().GetRegisteredObjects().GetObjects())
				engineSide = (ide)registered;
			rational_ide ide = (rational_ide)engineSide;
			Assert.Equal("vsnet", ide.GetIDEType());

			string datastore = Path.Combine(host.Folder, "ds1");
			host.Rft.CreateDatastore(datastore, "ds1", true);
			Assert.True(ide.HasDatastore(datastore));
			string file = Path.Combine(datastore, "notes.txt");
			File.WriteAllText(file, "one\ntwo\nthree");
			ide.OpenFile(file, 2);
			Assert.Equal("notes.txt", host.Dte.Api.ActiveDocument.Name);
			((EnvDTE.TextSelection)host.Dte.Api.ActiveDocument.Selection).Text = "TWO";
			ide.SaveFiles(new[] { file });
			Assert.Equal("one\nTWO\nthree", File.ReadAllText(file));

			ide.RefreshFolder(datastore);
			ide.OpenHelp("topic.htm");
			// Printed captures the console, where the help launch reports its command line.
			string shell = Host.Printed(delegate { ide.OpenHelpInBrowser("topic.htm"); });
			Assert.Contains("mshta ms-help://", shell);
			Assert.Contains("/topics/topic.html", shell);
			Assert.Contains("command: File.RefreshStatus", host.Output.ToString());
			Assert.Contains("command: Help.F1Help RFT.topic.htm", host.Output.ToString());

			// After these state values, ScriptStarted minimizes the IDE's main window.
			host.Rft.SetIDEStateValues(1, 1, 2);
			ide.ScriptStarted();
			Assert.Equal(FormWindowState.Minimized, ((Form)Control.FromHandle(host.Dte.Api.MainWindow.HWnd)).WindowState);
			ide.Activate();
		}
	}
}
