/*
 * Drives the source-control provider's commands (add, check out, check in, undo checkout, get and
 * remove) together with the add-in's delete and check-out-on-demand paths, then reads element
 * state back through the GetInstance singleton. The constructor writes an empty .cmstate file in
 * the solution folder and creates a datastore with one script. Elsewhere rewrites a .cmstate entry
 * directly to set the state other views or replicas would leave. Choose and RequestMastership
 * build answers for the options and details dialogs, and Permission asks an item detail whether an
 * operation is allowed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.VisualStudio;
using Rational.Test.Ft.VisualStudio.Cm;
using Rational.Test.Ft.VisualStudio.Cm.SCC;
using Xunit;

namespace Tests
{
	public class SourceControlTests
	{
		private readonly Host host = new Host();
		/// <summary>
		/// Preferences changed through the provider live in the shared GetInstance object, so
		/// PreferencesChooseHowToCheckOutAndIn restores them in its finally block.
		/// </summary>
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
		/// Checks the boxes and radio buttons of those texts, or clears a box whose text follows
		/// "!", and presses OK.
		/// </summary>
		private static Action<Form> Choose(params string[] texts)
		{
			return delegate (Form form)
			{
				foreach (string text in texts)
				{
					// A leading "!" is stripped to find the control by exact text and then decides
					// the value: "!X" clears box X. A matching radio button is always checked.
					ButtonBase box = Dialogs.Find<ButtonBase>(form, delegate (ButtonBase b) { return b.Text == text.TrimStart('!'); });
					if (box is CheckBox) ((CheckBox)box).Checked = !text.StartsWith("!"); else ((RadioButton)box).Checked = true;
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
			// Entries are matched by file name plus "=", so state is kept per folder in that
			// folder's .cmstate, and "a.txt=" does not match an "a.txt.keep=" line.
			string name = Path.GetFileName(path) + "=";
			string[] lines = File.ReadAllLines(state);
			for (int i = 0; i < lines.Length; i++)
				if (lines[i].StartsWith(name))
				{
					string[] fields = lines[i].Substring(name.Length).Split('|');
					// Fields 0 to 2 are kept, field 3 becomes reservedBy, field 4 becomes latest
					// unless that is null, and field 5 becomes master. For example,
					// Elsewhere(file, "", "3", "") records version 3 as latest with no
					// reservation.
					lines[i] = name + String.Join("|", fields[0], fields[1], fields[2], reservedBy, latest ?? fields[4], master);
				}
			// The whole file is rewritten; a name that matches no line leaves its content as it
			// was.
			File.WriteAllLines(state, lines);
		}

		/// <summary>
		/// Adds the datastore, with a plain file of notes in it, to source control; the notes' path.
		/// </summary>
		private string AddDatastoreWithNotes()
		{
			string notes = Path.Combine(datastore, "notes.txt");
			File.WriteAllText(notes, "n1");
			// Adding the project file is expected to bring the whole datastore, including
			// notes.txt, under source control.
			Assert.True(scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_ADD, new[] { Path.Combine(datastore, "ds1.rftvs") }, ""));
			return notes;
		}

		[Fact]
		public void AScriptIsAddedCheckedOutInAndItsCheckoutUndone()
		{
			// Adding a script is expected to add its helper, its definition and the datastore
			// folder too.
			Assert.True(scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_ADD, new[] { script }, "first"));
			foreach (string file in new[] { script, Path.Combine(datastore, "resources", "Script1Helper.vb"), Path.Combine(datastore, "resources", "Script1.rftdef"), datastore })
				Assert.True(State(file).IsUnderCM(), file);

			Assert.True(scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_CHECKOUT, new[] { script }, ""));
			Assert.True(State(script).IsCheckedOutSelf());
			// With the preferences as the other tests leave them, checkout is unreserved.
			Assert.False(State(script).IsCheckedOutSelfReserved());
			File.AppendAllText(script, "' edited\n");
			Assert.True(scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_CHECKIN, new[] { script }, "edited"));
			Assert.False(State(script).IsCheckedOutSelf());
			// A file edited while checked out and then checked in must not count as hijacked.
			Assert.False(State(script).IsHijacked());

			Assert.True(scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_CHECKOUT, new[] { script }, ""));
			File.AppendAllText(script, "' discarded\n");
			// The undo-checkout options are set before the command so the discarded edit is saved
			// to a .keep copy; the last line of the test clears that option again.
			Dialogs.Answer(delegate { scc.GetCommandOptions(CShpSCCCOMMAND.SCC_COMMAND_UNCHECKOUT); }, Choose("Keep a copy of the file"));
			Assert.True(scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_UNCHECKOUT, new[] { script }, ""));
			Assert.False(State(script).IsCheckedOutSelf());
			Assert.Contains("edited", File.ReadAllText(script));
			Assert.DoesNotContain("discarded", File.ReadAllText(script));
			Assert.Contains("discarded", File.ReadAllText(script + ".keep"));
			Dialogs.Answer(delegate { scc.GetCommandOptions(CShpSCCCOMMAND.SCC_COMMAND_UNCHECKOUT); }, Choose("!Keep a copy of the file"));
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

			// Checking out the folder must check out the file in it, and checking in the project
			// must check it in again.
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

			// Remove must delete the file from disk as well as from source control.
			Assert.True(scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_REMOVE, new[] { file }, ""));
			Assert.False(File.Exists(file));
			Assert.False(State(file).IsUnderCM());
		}

		[Fact]
		public void RemovalsAndDeletionsKeepWhatOthersUseAndCheckOutWhatTheyRewrite()
		{
			Dialogs.Answer(delegate { host.Rft.CreateScript(datastore, Path.Combine(datastore, "Script2.vb"), "vb", true, false); }, "Finish");
			string map = Path.Combine(datastore, "Shared.rftmap");
			File.WriteAllText(map, "# test object map\n");
			// Both definitions point at the shared map, so removing Script2 must keep the map on
			// disk and under control.
			foreach (string name in new[] { "Script1", "Script2" })
				Host.Define(datastore, name, "map", "Shared.rftmap");
			string folder = Path.Combine(datastore, "data");
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "a.txt"), "a");
			AddDatastoreWithNotes();

			Assert.True(scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_REMOVE, new[] { Path.Combine(datastore, "Script2.vb") }, ""));
			Assert.True(File.Exists(map));
			Assert.True(State(map).IsUnderCM());

			string script1 = Path.Combine(datastore, "resources", "Script1.rftdef");
			// No answers are given. Deleting the map must drop it from Script1's definition, which
			// must be checked out properly rather than hijacked.
			Dialogs.Answer(delegate { host.Rft.DeleteFile(map, DeleteHow.DELETE_FROM_CM); });
			Assert.DoesNotContain("Shared.rftmap", File.ReadAllText(script1));
			Assert.True(State(script1).IsCheckedOutSelf());
			Assert.False(State(script1).IsHijacked());

			Dialogs.Answer(delegate { host.Rft.DeleteFile(folder, DeleteHow.DELETE_FROM_CM); });
			Assert.False(Directory.Exists(folder));
			// Deleting the folder must also drop its entry from the datastore's .cmstate.
			Assert.DoesNotContain("data=", File.ReadAllText(Path.Combine(datastore, ".cmstate")));
		}

		[Fact]
		public void ProblemsShowTheDetailsWhereCancelStopsTheRun()
		{
			string notes = AddDatastoreWithNotes();
			string project = Path.Combine(datastore, "ds1.rftvs");
			// A reserved checkout in another view must show in the details dialog; Cancel there
			// makes RunCommand return false and leaves the file checked in.
			Elsewhere(notes, "view2", null, "");
			bool ran = true;
			string seen = Dialogs.Answer(delegate { ran = scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_CHECKOUT, new[] { notes }, ""); }, "Cancel");
			Assert.Contains("checked out reserved in: view2", seen);
			Assert.False(ran);
			Assert.False(State(notes).IsCheckedOutSelf());

			Elsewhere(notes, "", null, "");
			// Clearing the reservation and writing the file outside a checkout makes it hijacked.
			// Checking out the project then lists the problem, and OK must proceed while keeping
			// the hijacked content.
			File.WriteAllText(notes, "hijacked");
			string item = null;
			seen = Dialogs.Answer(delegate { ran = scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_CHECKOUT, new[] { project }, ""); }, (Action<Form>)delegate (Form form)
			{
				// The second column of the first row holds the element name, and the project file
				// is expected there.
				item = Dialogs.Find<ListView>(form, delegate (ListView list) { return list.Name == "SelectionListView"; }).Items[0].SubItems[1].Text;
				Label heading = Dialogs.Find<Label>(form, delegate (Label l) { return l.Name == "SelectionElements"; });
				// OnClick is protected, so it is invoked by reflection to raise a click on the
				// heading label.
				typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(heading, new object[] { EventArgs.Empty });
				Dialogs.Press(form, "OK");
			});
			Assert.Equal("ds1.rftvs", item);
			Assert.Contains("The file is hijacked.", seen);
			Assert.True(ran);
			Assert.True(State(notes).IsCheckedOutSelf());
			Assert.Equal("hijacked", File.ReadAllText(notes));
		}

		/// <summary>
		/// Requests mastership in the details dialog, waits for the answer to change the problem
		/// shown, notes it and whether the request button is grayed, and presses the button.
		/// </summary>
		private static Action<Form> RequestMastership(string button, StringWriter problem)
		{
			return delegate (Form form)
			{
				Label label = Dialogs.Find<Label>(form, delegate (Label l) { return l.Name == "ProblemLabel"; });
				string asked = label.Text;
				Dialogs.Press(form, "Request Mastership");
				Button request = Dialogs.Find<Button>(form, delegate (Button b) { return b.Name == "RequestMastershipButton"; });
				DateTime until = DateTime.Now.AddSeconds(10);
				Dialogs.Busy = true;
				// The reply is seen only while messages are pumped, so the loop waits up to 10
				// seconds for the problem text to change.
				while (label.Text == asked && DateTime.Now < until)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(20);
				}
				Dialogs.Busy = false;
				// The new text, plus a marker when the request button is disabled, lets the test
				// tell a refusal (text changed, button enabled) from a grant (empty text, button
				// grayed).
				problem.Write(label.Text + (request.Enabled ? "" : " (request grayed)"));
				Dialogs.Press(form, button);
			};
		}

		[Fact]
		public void MastershipIsGrantedOrRefusedByTheReplicaThatHoldsIt()
		{
			string notes = AddDatastoreWithNotes();
			// The master field names the replica that answers the request: "refusing" here and
			// "granting" below.
			Elsewhere(notes, "", null, "refusing");
			bool ran = true;
			StringWriter problem = new StringWriter();
			string seen = Dialogs.Answer(delegate { ran = scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_CHECKOUT, new[] { notes }, ""); }, RequestMastership("Cancel", problem));
			Assert.Contains("does not master the branch", seen);
			Assert.Contains("refused the request", problem.ToString());
			Assert.DoesNotContain("(request grayed)", problem.ToString());
			Assert.False(ran);

			Elsewhere(notes, "", null, "granting");
			problem = new StringWriter();
			Dialogs.Answer(delegate { ran = scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_CHECKOUT, new[] { notes }, ""); }, RequestMastership("OK", problem));
			Assert.Equal("(request grayed)", problem.ToString().Trim());
			Assert.True(ran);
			Assert.True(State(notes).IsCheckedOutSelf());
		}

		[Fact]
		public void PreferencesChooseHowToCheckOutAndIn()
		{
			string notes = AddDatastoreWithNotes();
			ClearCasePreferencesMgr preferences = ClearCasePreferencesMgr.GetInstance();
			try
			{
				// The options set reserved checkout and keep copies; the checkin dialog sets keep
				// checked out, so the checkin below leaves the file checked out.
				Dialogs.Answer(delegate { scc.GetCommandOptions(CShpSCCCOMMAND.SCC_COMMAND_OPTIONS); }, Choose("Reserved", "Keep a copy of the file when undoing a checkout"));
				Dialogs.Answer(delegate { scc.GetCommandOptions(CShpSCCCOMMAND.SCC_COMMAND_CHECKIN); }, Choose("Keep checked out"));
				Assert.True(scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_CHECKOUT, new[] { notes }, ""));
				Assert.True(State(notes).IsCheckedOutSelfReserved());
				Assert.True(scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_CHECKIN, new[] { notes }, ""));
				Assert.True(State(notes).IsCheckedOutSelf());

				// The checkout dialog's choice lasts for the session; the options are kept.
				Dialogs.Answer(delegate { scc.GetCommandOptions(CShpSCCCOMMAND.SCC_COMMAND_CHECKOUT); }, Choose("Unreserved"));
				// The checkout dialog's Unreserved choice holds for now, and Reset must bring back
				// the stored reserved option.
				Assert.False(preferences.GetReserved());
				preferences.Reset();
				Assert.True(preferences.GetReserved());
				Assert.True(preferences.GetCreateKeep());
			}
			finally
			{
				// The options are put back to unreserved with no keep copy, and keep-checked-out
				// is cleared, so later tests see the settings they assume.
				Dialogs.Answer(delegate { scc.GetCommandOptions(CShpSCCCOMMAND.SCC_COMMAND_OPTIONS); }, Choose("Unreserved", "!Keep a copy of the file when undoing a checkout"));
				preferences.SetKeepCheckedOut(false);
			}
		}

		[Fact]
		public void TheAddInChecksOutOnDemandAndShowsThePendingCheckins()
		{
			string notes = AddDatastoreWithNotes();
			bool checkedOut = false;
			// Check out on demand asks first; answering Yes must check the file out and refresh
			// status in the IDE.
			string seen = Dialogs.Answer(delegate { checkedOut = host.Rft.CheckoutOnDemand(notes); }, "Yes");
			Assert.Contains("notes.txt is not checked out", seen);
			Assert.True(checkedOut);
			Assert.True(State(notes).IsCheckedOutSelf());
			Assert.Contains("command: File.RefreshStatus", host.Output.ToString());

			// A private datapool is checked out with its script.
			string datapool = Path.Combine(datastore, "resources", "Script1.rftxdp");
			File.WriteAllText(datapool, "column=a|String\n");
			// The datapool is written before the script is added, so the add is expected to cover
			// it, and the prompt names the script rather than the datapool.
			Assert.True(scc.RunCommand(CShpSCCCOMMAND.SCC_COMMAND_ADD, new[] { script }, ""));
			seen = Dialogs.Answer(delegate { checkedOut = host.Rft.CheckoutOnDemand(datapool); }, "Yes");
			Assert.Contains("Script1.vb is not checked out", seen);
			Assert.True(State(datapool).IsCheckedOutSelf());

			host.Rft.ShowPendingCheckins(true);
			Assert.True(host.Rft.IsPendingCheckinsVisible());
			host.Rft.ShowPendingCheckins(false);
			Assert.False(host.Rft.IsPendingCheckinsVisible());

			Assert.True(host.Rft.IsClearCaseRunning());
			try
			{
				// While integration is disabled, notes.txt must report as not under control. The
				// finally block sets the interface back for later tests.
				host.Rft.DisableClearCaseIntegration();
				Assert.False(host.Rft.IsClearCaseRunning());
				Assert.False(State(notes).IsUnderCM());
			}
			finally
			{
				ClearCase.GetInstance().SetCMInterface(0);
			}
		}

		private CMItemStatus Permission(CMOperation operation, string path)
		{
			ItemDetail detail = new FileItemDetail(operation, datastore, new DiskObj(path));
			// Init runs before GetPermission on a detail built for one operation on one path in
			// the datastore.
			detail.Init();
			return detail.GetPermission();
		}

		[Fact]
		public void LookupsAllowRefuseOrAskAboutEachState()
		{
			string notes = AddDatastoreWithNotes();
			Assert.Equal(CMItemStatus.ALLOWED, Permission(CMOperation.CHECKOUT_RESERVED_OPERATION, notes));

			// A reservation in another view refuses reserved checkout and checkin, but leaves
			// unreserved checkout to be asked about.
			Elsewhere(notes, "view2", null, "");
			Assert.Equal(CMItemStatus.NOT_ALLOWED, Permission(CMOperation.CHECKOUT_RESERVED_OPERATION, notes));
			Assert.Equal(CMItemStatus.MAYBE_ALLOWED, Permission(CMOperation.CHECKOUT_UNRESERVED_OPERATION, notes));
			Assert.Equal(CMItemStatus.NOT_ALLOWED, Permission(CMOperation.CHECKIN_OPERATION, notes));
			Elsewhere(notes, "", null, "");

			// A hijacked file makes reserved checkout maybe-allowed.
			File.WriteAllText(notes, "hijacked");
			Assert.Equal(CMItemStatus.MAYBE_ALLOWED, Permission(CMOperation.CHECKOUT_RESERVED_OPERATION, notes));

			string outside = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
			File.WriteAllText(outside, "o");
			// A file outside the datastore can be neither added nor have a checkout undone.
			Assert.Equal(CMItemStatus.NOT_ALLOWED, Permission(CMOperation.ADDTOCM_OPERATION, outside));
			Assert.Equal(CMItemStatus.NOT_ALLOWED, Permission(CMOperation.UNCHECKOUT_OPERATION, outside));

			string added = Path.Combine(datastore, "new.txt");
			File.WriteAllText(added, "new");
			Assert.Equal(CMItemStatus.ALLOWED, Permission(CMOperation.ADDTOCM_OPERATION, added));
			// A newer version of the datastore folder recorded elsewhere makes adding
			// maybe-allowed, while a file that does not exist can never be added.
			Elsewhere(datastore, "", "2", "");
			Assert.Equal(CMItemStatus.MAYBE_ALLOWED, Permission(CMOperation.ADDTOCM_OPERATION, added));
			Assert.Equal(CMItemStatus.NOT_ALLOWED, Permission(CMOperation.ADDTOCM_OPERATION, Path.Combine(datastore, "missing.txt")));
			// A newer datastore.rftds recorded elsewhere refuses unreserved checkout of the
			// project file.
			Elsewhere(Path.Combine(datastore, "resources", "datastore.rftds"), "", "2", "");
			Assert.Equal(CMItemStatus.NOT_ALLOWED, Permission(CMOperation.CHECKOUT_UNRESERVED_OPERATION, Path.Combine(datastore, "ds1.rftvs")));
		}
	}
}
