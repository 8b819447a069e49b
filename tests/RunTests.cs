/*
 * Exercises playback setup and log handling against one datastore with a single script and a
 * prepared log folder beside it. The constructor writes that folder under the datastore path plus
 * "_logs", containing a log.txt and one actual verification-point file. One test steps through the
 * run wizard to get the engine's command-line arguments and then starts runs; the other lists,
 * opens and deletes the log.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
	public class RunTests
	{
		private readonly Host host = new Host();
		private readonly string datastore;
		private readonly string log;

		public RunTests()
		{
			datastore = Path.Combine(host.Folder, "ds1");
			host.Rft.CreateDatastore(datastore, "ds1", true);
			// The fourth argument is the empty flag, as in ScriptTests.Create, so the script is
			// created without a recorded body.
			Dialogs.Answer(delegate { host.Rft.CreateScript(datastore, Path.Combine(datastore, "Script1.vb"), "vb", true, false); }, "Finish");
			// The wizard's log list is expected to find Script1 in this sibling folder named after
			// the datastore.
			log = Path.Combine(datastore + "_logs", "Script1");
			Directory.CreateDirectory(log);
			File.WriteAllText(Path.Combine(log, "log.txt"), "passed");
			File.WriteAllText(Path.Combine(log, "vp1.actual.rftvp"), "");
		}

		[Fact]
		public void TheRunArgumentsComeFromTheWizard()
		{
			string arguments = null;
			string logs = "";
			string description = null;
			string seen = Dialogs.Answer(delegate { arguments = host.Rft.GetRationalFtArguments(datastore, "Script1"); },
				(Action<Form>)delegate (Form form)
				{
					// Log names are concatenated, so the later Equal("Script1") proves the list
					// holds exactly one log.
					foreach (ListViewItem item in Dialogs.Find<ListView>(form, delegate (ListView l) { return l.Name == "listViewLogs"; }).Items)
						logs += item.Text;
					Dialogs.Find<TextBox>(form, delegate (TextBox t) { return t.Name == "textBoxLogName"; }).Text = "run1";
					Dialogs.Press(form, "Next >");
				},
				(Action<Form>)delegate (Form form)
				{
					description = Dialogs.Find<Label>(form, delegate (Label l) { return l.Name == "chkInteractiveDesc"; }).Text;
					Dialogs.Find<ComboBox>(form, delegate (ComboBox c) { return c.Name == "comboProgramArgs"; }).Text = "a b";
					// An invalid count is typed first; the trailing "OK" answer is for the
					// whole-number error the test expects to see.
					Dialogs.Find<ComboBox>(form, delegate (ComboBox c) { return c.Name == "comboBoxIterationCount"; }).Text = "x3";
					Dialogs.Find<ComboBox>(form, delegate (ComboBox c) { return c.Name == "comboBoxIterationCount"; }).Text = "3";
					// Back and then Next re-enter the page, so the check below sees whether "3" is
					// among the iteration-count items afterward.
					Dialogs.Press(form, "< Back");
					Dialogs.Press(form, "Next >");
					// Equal(1, ... ? 1 : 0) asserts that FindStringExact finds "3" in the combo
					// box's items.
					Assert.Equal(1, Dialogs.Find<ComboBox>(form, delegate (ComboBox c) { return c.Name == "comboBoxIterationCount"; }).FindStringExact("3") >= 0 ? 1 : 0);
					Dialogs.Press(form, "Finish");
				}, "OK");
			Assert.Contains("Script1", seen);
			Assert.Contains("\"x3\" is not a whole number.", seen);
			// The log store is the one beside the datastore.
			Assert.Equal("Script1", logs);
			// The log name, the non-interactive flag and the playback target must all appear, with
			// the program arguments at the end.
			Assert.Contains("-log \"run1\"", arguments);
			Assert.Contains("-nointeractive", arguments);
			Assert.Equal("Play back without asking.", description);
			Assert.EndsWith("-playback Script1 -args a b", arguments);

			// Run and Debug must issue the IDE's start-without-debugging and start commands; the
			// newline in the second check stops it from matching Debug.StartWithoutDebugging.
			host.Rft.Run();
			host.Rft.Debug();
			Assert.Contains("command: Debug.StartWithoutDebugging", host.Output.ToString());
			Assert.Contains("command: Debug.Start\n", host.Output.ToString().Replace("\r", ""));
		}

		[Fact]
		public void LogsAreListedOpenedAndDeleted()
		{
			Assert.True(host.Rft.HasLog(log));
			Assert.True(host.Rft.HasActualVP(log));
			Assert.Equal("vp1", host.Rft.GetFirstActualVP(log));
			// Only vp1 exists, so the walk begun by GetFirstActualVP ends at the next call.
			Assert.Null(host.Rft.GetNextActualVP());
			// No snapshot exists yet; one is written inside the block so GetScreenSnapshot can be
			// seen returning its path.
			Assert.Null(host.Rft.GetScreenSnapshot(log));

			string seen = null;
			// Host.Printed is expected to return what the engine and shell reported while the
			// block ran, which is checked against the log and snapshot paths below.
			string engine = Host.Printed(delegate
			{
				host.Rft.OpenLog(log);
				File.WriteAllText(Path.Combine(log, "rational_ft_screensnapshot.jpg"), "");
				Assert.Equal(Path.Combine(log, "rational_ft_screensnapshot.jpg"), host.Rft.GetScreenSnapshot(log));
				host.Rft.OpenScreenSnapshot(log);
				host.Rft.OpenComparator(log);
				// A file is opened from its folder, with no warning.
				Dialogs.Answer(delegate { host.Rft.OpenComparator(Path.Combine(log, "vp1.actual.rftvp")); });
				File.WriteAllText(Path.Combine(log, "vp2.actual.rftvp"), "");
				// With two actual files in the folder, the test expects a dialog titled Open
				// Comparator, answered with OK.
				seen = Dialogs.Answer(delegate { host.Rft.OpenComparator(log); }, "OK");
			});
			Assert.Contains("Open Comparator", seen);
			Assert.Contains("engine log viewer: opened " + Path.Combine(log, "log.txt"), engine);
			Assert.Contains("vp1.actual.rftvp", engine);
			Assert.Contains("shell: opened " + Path.Combine(log, "rational_ft_screensnapshot.jpg"), engine);

			// DeleteLog must remove the whole log folder, not only its files.
			Assert.True(host.Rft.DeleteLog(log));
			Assert.False(Directory.Exists(log));
		}
	}
}
