/*
 * Tests exporting a datastore's scripts, with their assets and logs, into a transfer file, and
 * importing that file back into the same datastore or another one. Each test starts from a
 * datastore with two VB scripts. Export and Name drive the export wizard, naming the target out in
 * the test folder, and the tests then find the result as out.rftvdtr. The imports check which
 * files are listed, which are overwritten and which are refused.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Rational.Test.Ft.VisualStudio.DataTransfer;
using Xunit;

namespace Tests
{
	public class DataTransferTests
	{
		private readonly Host host = new Host();
		private readonly string datastore;
		private readonly string transfer;

		public DataTransferTests()
		{
			datastore = Path.Combine(host.Folder, "ds1");
			host.Rft.CreateDatastore(datastore, "ds1", true);
			foreach (string name in new[] { "Script1", "Script2" })
				Dialogs.Answer(delegate { host.Rft.CreateScript(datastore, Path.Combine(datastore, name + ".vb"), "vb", true, false); }, "Finish");
			transfer = Path.Combine(host.Folder, "out.rftvdtr");
		}

		/// <summary>
		/// Builds a dialog handler that writes a path into the named text box and presses Finish;
		/// both wizards use it, each with its own field name.
		/// </summary>
		private static Action<Form> Name(string field, string file)
		{
			return delegate (Form form)
			{
				Dialogs.Find<TextBox>(form, delegate (TextBox t) { return t.Name == field; }).Text = file;
				Dialogs.Press(form, "Finish");
			};
		}

		private void Export()
		{
			// The name is given without an extension, and the transfer file read later is the same
			// path with .rftvdtr added.
			Dialogs.Answer(delegate { host.Rft.Export(datastore); }, Name("exportNameField", Path.Combine(host.Folder, "out")));
		}

		[Fact]
		public void CheckedScriptsAreExportedWithTheirAssetsAndLogs()
		{
			// Logs live beside the datastore, in a folder named after the datastore path with
			// _logs added, with one subfolder per script.
			Directory.CreateDirectory(Path.Combine(datastore + "_logs", "Script1"));
			string logFile = Path.Combine(datastore + "_logs", "Script1", "log.txt");
			File.WriteAllText(logFile, "log");
			// Script1 uses a shared map, and Script2 a shared datapool.
			File.WriteAllText(Path.Combine(datastore, "Shared.rftmap"), "# test object map\n");
			File.WriteAllText(Path.Combine(datastore, "people.rftdp"), "column=name|String\n");
			Host.Define(datastore, "Script1", "map", "Shared.rftmap");
			Host.Define(datastore, "Script2", "dataset", "people.rftdp");
			string listed = "";
			// A datastore given with a trailing separator has its logs all the same.
			Dialogs.Answer(delegate { host.Rft.Export(datastore + "\\"); },
				(Action<Form>)delegate (Form form)
				{
					// The handler records the top-level entries of the wizard's tree, checks every
					// log under the first entry, adds the checked items to the list and then
					// finishes with the usual name.
					TreeView tree = Dialogs.Find<TreeView>(form, delegate (TreeView t) { return true; });
					foreach (TreeNode node in tree.Nodes)
						listed += node.Text + ";";
					foreach (TreeNode log in tree.Nodes[0].Nodes)
						log.Checked = true;
					((ExportPageControl)tree.Parent).AddToList();
					Name("exportNameField", Path.Combine(host.Folder, "out"))(form);
				});
			// The transfer file is a zip archive; its entries use forward slashes, and logs are
			// stored under _logs.
			using (ZipArchive zip = ZipFile.OpenRead(transfer))
			{
				string[] names = zip.Entries.Select(e => e.FullName).ToArray();
				Assert.Contains("Script1.vb", names);
				Assert.Contains("resources/Script2.rftdef", names);
				Assert.Contains("resources/Script2.rftxmap", names);
				Assert.Contains("_logs/Script1/log.txt", names);
				// Each file once, with either separator in its path.
				Assert.Single(names, "Shared.rftmap");
				Assert.Single(names, "people.rftdp");
			}
			// The resources folder is not offered as an entry of its own.
			Assert.DoesNotContain("resources;", listed);

			// Imported back, the log is offered for overwriting with the rest.
			File.WriteAllText(logFile, "changed");
			string[] labels = null;
			Dialogs.Answer(delegate { host.Rft.Import(datastore); },
				(Action<Form>)delegate (Form form)
				{
					Dialogs.Find<TextBox>(form, delegate (TextBox t) { return t.Name == "importNameField"; }).Text = transfer;
					Dialogs.Press(form, "Next >");
					labels = Dialogs.Find<ListView>(form, delegate (ListView l) { return true; }).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
					Dialogs.Press(form, "Select All");
					Dialogs.Press(form, "Finish");
				});
			Assert.Equal("log", File.ReadAllText(logFile));
			// No item in the import list begins with a separator.
			Assert.DoesNotContain(labels, l => l.StartsWith("/"));
			// Exporting again to the same name shows a message holding the existing file's path,
			// and Cancel ends the export there.
			string seen = Dialogs.Answer(delegate { host.Rft.Export(datastore); }, "Cancel");
			Assert.Contains(transfer, seen);
		}

		[Fact]
		public void TheExportedFilesAreImportedIntoAnotherDatastore()
		{
			// Exported from ds1 and imported into a new ds2, Script1 arrives unchanged and
			// Script2's helper is placed under resources.
			Export();
			string other = Path.Combine(host.Folder, "ds2");
			host.Rft.CreateDatastore(other, "ds2", true);
			Dialogs.Answer(delegate { host.Rft.Import(other); }, Name("importNameField", transfer));
			Assert.Equal(File.ReadAllText(Path.Combine(datastore, "Script1.vb")), File.ReadAllText(Path.Combine(other, "Script1.vb")));
			Assert.True(File.Exists(Path.Combine(other, "resources", "Script2Helper.vb")));
			host.Rft.UpdateAssets(other, "Script2");
			// After UpdateAssets on ds2, Script2's private datapool path points into ds2, not into
			// the datastore it came from.
			Assert.Equal(Path.Combine(other, "resources", "Script2.rftxdp"), host.Rft.GetDatapool().Replace('\\', '/'));
		}

		[Fact]
		public void AnInvalidFileIsRefusedAndOnlyTheChosenFilesAreOverwritten()
		{
			string invalid = Path.Combine(host.Folder, "plain.rftvdtr");
			File.WriteAllText(invalid, "not a transfer file");
			// The wizard is given a plain text file, and the message shown is checked for the
			// refusal.
			string seen = Dialogs.Answer(delegate { host.Rft.Import(datastore); }, Name("importNameField", invalid), "Cancel");
			Assert.Contains("not a data transfer file", seen);

			Export();
			// After the export, both scripts and Script1's helper are changed, so any overwritten
			// file shows text other than changed.
			foreach (string name in new[] { "Script1", "Script2" })
				File.WriteAllText(Path.Combine(datastore, name + ".vb"), "changed");
			File.WriteAllText(Path.Combine(datastore, "resources", "Script1Helper.vb"), "changed");
			Dialogs.Answer(delegate { host.Rft.Import(datastore); },
				(Action<Form>)delegate (Form form)
				{
					Dialogs.Find<TextBox>(form, delegate (TextBox t) { return t.Name == "importNameField"; }).Text = transfer;
					Dialogs.Press(form, "Next >");
					ListView list = Dialogs.Find<ListView>(form, delegate (ListView l) { return true; });
					// Only items whose label ends in Script1 stay checked; Script1's helper under
					// resources is restored as well, so it goes with its script's item.
					foreach (ListViewItem item in list.Items)
						item.Checked = item.Text.EndsWith("Script1");
					Dialogs.Press(form, "Finish");
				});
			Assert.NotEqual("changed", File.ReadAllText(Path.Combine(datastore, "Script1.vb")));
			Assert.NotEqual("changed", File.ReadAllText(Path.Combine(datastore, "resources", "Script1Helper.vb")));
			Assert.Equal("changed", File.ReadAllText(Path.Combine(datastore, "Script2.vb")));
		}
	}
}
