using System;
using System.IO;
using System.Windows.Forms;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.VisualStudio.Cm;
using Rational.Test.Ft.VisualStudio.Cm.SCC;
using Xunit;

namespace Tests
{
	public class SourceControlTests
	{
		private readonly Host host = new Host();
		private readonly SccProvider scc = new SccProvider();
		private readonly string datastore;
		private readonly string script;

		public SourceControlTests()
		{
			// The solution folder is the version-control stand-in's view.
			File.WriteAllText(Path.Combine(host.Folder, ".cmstate"), "");
			datastore = Path.Combine(host.Folder, "ds1");
			host.Rft.CreateDatastore(datastore, "ds1", true);
			Dialogs.Answer(delegate { host.Rft.CreateScript(datastore, Path.Combine(datastore, "Script1.vb"), "vb", true, false); }, "Finish");
			script = Path.Combine(datastore, "Script1.vb");
		}

		private static ClearCaseState State(string path)
		{
			return ClearCase.GetInstance().GetState(path);
		}

		/// <summary>
		/// Checks the box or radio button of that text and presses OK.
		/// </summary>
		private static Action<Form> Choose(params string[] texts)
		{
			return delegate (Form form)
			{
				foreach (string text in texts)
				{
					ButtonBase box = Dialogs.Find<ButtonBase>(form, delegate (ButtonBase b) { return b.Text == text; });
					if (box is CheckBox) ((CheckBox)box).Checked = true; else ((RadioButton)box).Checked = true;
				}
				Dialogs.Press(form, "OK");
			};
		}

		/// <summary>
		/// Sets the element's fields that belong to other views and replicas, as their users would.
		/// </summary>
		private static void Elsewhere(string path, string reservedBy, string latest, string master)
		{
			string state = Path.Combine(Path.GetDirectoryName(path), ".cmstate");
			string name = Path.GetFileName(path) + "=";
			string[] lines = File.ReadAllLines(state);
			for (int i = 0; i < lines.Length; i++)
				if (lines[i].StartsWith(name))
				{
					string[] fields = lines[i].Substring(name.Length).Split('|');
					lines[i] = name + String.Join("|", fields[0], fields[1], fields[2], reservedBy, latest ?? fields[4], master);
				}
			File.WriteAllLines(state, lines);
		}

		[Fact]
		public void AScriptIsAddedCheckedOutInAndItsCheckoutUndone()
		{
			Assert.True(scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_ADD, new[] { script }, "first"));
			foreach (string file in new[] { script, Path.Combine(datastore, "resources", "Script1Helper.vb"), Path.Combine(datastore, "resources", "Script1.rftdef"), datastore })
				Assert.True(State(file).IsUnderCM(), file);

			Assert.True(scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_CHECKOUT, new[] { script }, ""));
			Assert.True(State(script).IsCheckedOutSelf());
			Assert.False(State(script).IsCheckedOutSelfReserved());
			File.AppendAllText(script, "' edited\n");
			Assert.True(scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_CHECKIN, new[] { script }, "edited"));
			Assert.False(State(script).IsCheckedOutSelf());
			Assert.False(State(script).IsHijacked());

			Assert.True(scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_CHECKOUT, new[] { script }, ""));
			File.AppendAllText(script, "' discarded\n");
			Dialogs.Answer(delegate { scc.GetCommandOptions(CShpSCCCOMMAND.SCC_COMMAND_UNCHECKOUT); }, Choose("Keep a copy of the file"));
			Assert.True(scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_UNCHECKOUT, new[] { script }, ""));
			Assert.False(State(script).IsCheckedOutSelf());
			Assert.Contains("edited", File.ReadAllText(script));
			Assert.DoesNotContain("discarded", File.ReadAllText(script));
			Assert.Contains("discarded", File.ReadAllText(script + ".keep"));
			Dialogs.Answer(delegate { scc.GetCommandOptions(CShpSCCCOMMAND.SCC_COMMAND_UNCHECKOUT); }, (Action<Form>)delegate (Form form)
			{
				Dialogs.Find<CheckBox>(form, delegate (CheckBox b) { return true; }).Checked = false;
				Dialogs.Press(form, "OK");
			});
		}

		[Fact]
		public void FoldersFilesAndTheDatastoreFollowTheirCommands()
		{
			string folder = Path.Combine(datastore, "data");
			string file = Path.Combine(folder, "a.txt");
			Directory.CreateDirectory(folder);
			File.WriteAllText(file, "a1");
			string project = Path.Combine(datastore, "ds1.rftvs");
			Assert.True(scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_ADD, new[] { project }, ""));
			Assert.True(State(folder).IsUnderCM());
			Assert.True(State(file).IsUnderCM());

			Assert.True(scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_CHECKOUT, new[] { folder }, ""));
			Assert.True(State(file).IsCheckedOutSelf());
			File.WriteAllText(file, "a2");
			Assert.True(scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_CHECKIN, new[] { project }, ""));
			Assert.False(State(file).IsCheckedOutSelf());

			// Another view checks in version 3: an update loads it.
			File.WriteAllText(Path.Combine(folder, ".cmversions", "a.txt@3"), "a3");
			Elsewhere(file, "", "3", "");
			Assert.True(scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_GET, new[] { file }, ""));
			Assert.Equal("a3", File.ReadAllText(file));
			Assert.True(ClearCase.GetInstance().IsLatest(file));

			Assert.True(scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_REMOVE, new[] { file }, ""));
			Assert.False(File.Exists(file));
			Assert.False(State(file).IsUnderCM());
		}

		[Fact]
		public void ProblemsShowTheDetailsWhereCancelStopsTheRun()
		{
			string notes = Path.Combine(datastore, "notes.txt");
			string project = Path.Combine(datastore, "ds1.rftvs");
			File.WriteAllText(notes, "n1");
			Assert.True(scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_ADD, new[] { project }, ""));
			Elsewhere(notes, "view2", null, "");
			bool ran = true;
			string seen = Dialogs.Answer(delegate { ran = scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_CHECKOUT, new[] { notes }, ""); }, "Cancel");
			Assert.Contains("checked out reserved in: view2", seen);
			Assert.False(ran);
			Assert.False(State(notes).IsCheckedOutSelf());

			Elsewhere(notes, "", null, "");
			File.WriteAllText(notes, "hijacked");
			string item = null;
			seen = Dialogs.Answer(delegate { ran = scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_CHECKOUT, new[] { project }, ""); }, (Action<Form>)delegate (Form form)
			{
				item = Dialogs.Find<ListView>(form, delegate (ListView list) { return list.Name == "SelectionListView"; }).Items[0].SubItems[1].Text;
				Dialogs.Press(form, "OK");
			});
			Assert.Equal("ds1.rftvs", item);
			Assert.Contains("The file is hijacked.", seen);
			Assert.True(ran);
			Assert.True(State(notes).IsCheckedOutSelf());
			Assert.Equal("hijacked", File.ReadAllText(notes));
		}
	}
}
