/*
 * Tests creating, checking, exporting and associating a datapool, renaming its variables in the
 * scripts that use it, and the asset view's datapool calls. Each test gets a datastore with
 * Script1 and Script2 and an empty people.rftdp made by CreateDatapool. Wizard pages are driven by
 * handlers that fill fields, check tree entries, call the page control's AddToList and press
 * Finish. Dialogs.Answer takes further button names for the messages that follow, and the text it
 * returns is checked for their wording.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Rational.Test.Ft.VisualStudio.Dp;
using Xunit;

namespace Tests
{
	public class DatapoolTests
	{
		private readonly Host host = new Host();
		private readonly string datastore;
		private readonly string datapool;

		public DatapoolTests()
		{
			datastore = Path.Combine(host.Folder, "ds1");
			host.Rft.CreateDatastore(datastore, "ds1", true);
			foreach (string name in new[] { "Script1", "Script2" })
				Dialogs.Answer(delegate { host.Rft.CreateScript(datastore, Path.Combine(datastore, name + ".vb"), "vb", true, false); }, "Finish");
			datapool = Path.Combine(datastore, "people.rftdp");
			Assert.True(host.Rft.CreateDatapool(datastore, datapool));
		}

		[Fact]
		public void ANewDatapoolIsEmptyAndNamesAreChecked()
		{
			Assert.Equal("", File.ReadAllText(datapool));
			// A plain name passes, while a name with a second period is refused after a message
			// answered with OK.
			host.Rft.VerifyDatapoolName(datastore, Path.Combine(datastore, "good.rftdp"), "rftdp");
			string seen = Dialogs.Answer(delegate { Assert.ThrowsAny<Exception>(delegate { host.Rft.VerifyDatapoolName(datastore, Path.Combine(datastore, "a.b.rftdp"), "rftdp"); }); }, "OK");
			Assert.Contains("cannot contain a period", seen);
		}

		[Fact]
		public void ADatapoolIsExportedAsCsv()
		{
			// The second record's name holds the separator chosen below, so the CSV must quote it.
			File.WriteAllText(datapool, "column=name|String\ncolumn=age|Integer\nrow=Ann\t31\nrow=Bob; Jr\t42\n");
			string csv = Path.Combine(host.Folder, "people.csv");
			Action<Form> export = delegate (Form form)
			{
				Dialogs.Find<TextBox>(form, delegate (TextBox t) { return t.Name == "textBoxCSVFile"; }).Text = csv;
				Dialogs.Find<ComboBox>(form, delegate (ComboBox c) { return true; }).SelectedItem = ";";
				Dialogs.Press(form, "Finish");
			};
			Dialogs.Answer(delegate { host.Rft.ExportDatapool(datastore, "people.rftdp"); }, export);
			// Trace: the header name;age, then Ann;31, then "Bob; Jr";42 with the quoted field;
			// line endings are normalised before the comparison.
			Assert.Equal("name;age\nAnn;31\n\"Bob; Jr\";42\n", File.ReadAllText(csv).Replace("\r\n", "\n"));
			// A second export to the same CSV, answered No at the overwrite question and then
			// Cancel, leaves the old file, which still holds Bob.
			File.WriteAllText(datapool, "column=name|String\n");
			string seen = Dialogs.Answer(delegate { host.Rft.ExportDatapool(datastore, "people.rftdp"); }, export, "No", "Cancel");
			Assert.Contains("already exists", seen);
			Assert.Contains("Bob", File.ReadAllText(csv));

		}

		[Fact]
		public void CheckedScriptsAreAssociatedAfterTheQuestion()
		{
			// checkAll records the tree's root and its children, checks every child script and
			// adds them to the list before finishing.
			bool associated = false;
			string listed = "";
			Action<Form> checkAll = delegate (Form form)
			{
				TreeView tree = Dialogs.Find<TreeView>(form, delegate (TreeView t) { return true; });
				listed += tree.Nodes[0].Text + ":";
				foreach (TreeNode node in tree.Nodes[0].Nodes)
				{
					node.Checked = true;
					listed += node.Text + ";";
				}
				((DpAssociateScriptPageControl)tree.Parent).AddToList();
				Dialogs.Press(form, "Finish");
			};
			// The first pass asks about scripts that already use another datapool, and the
			// question is answered Yes; the root is the datastore ds1, and the resources folder is
			// not listed.
			string seen = Dialogs.Answer(delegate { associated = host.Rft.DpAssociateScript(datastore, datapool); }, checkAll, "Yes");
			Assert.True(associated);
			Assert.Contains("already use another datapool", seen);
			Assert.StartsWith("ds1:", listed);
			Assert.DoesNotContain("resources;", listed);
			// Scripts that use this datapool already are not asked about.
			Dialogs.Answer(delegate { associated = host.Rft.DpAssociateScript(datastore, datapool); }, checkAll);
			Assert.True(associated);
			// The association is kept as a dataset line in the script's rftdef file under
			// resources.
			Assert.Contains("dataset=people.rftdp", File.ReadAllText(Path.Combine(datastore, "resources", "Script2.rftdef")));

			host.Rft.UpdateAssets(datastore, "Script1");
			// After UpdateAssets, Script1's caption is the shared datapool, which does not count
			// as private.
			Assert.Equal("people.rftdp", host.Rft.GetDatapoolCaption());
			Assert.False(host.Rft.IsPrivateDatapool("people.rftdp"));
			// The column names come from the file as it is now, joined by commas in column order.
			File.WriteAllText(datapool, "column=name|String\ncolumn=age|Integer\n");
			Assert.Equal("name,age", host.Rft.GetDatasetColumnNames(datapool));
		}

		[Fact]
		public void ARenamedVariableIsRenamedInTheScriptsThatUseTheDatapool()
		{
			foreach (string name in new[] { "Script1", "Script2" })
			{
				// Both scripts are set to use people.rftdp and are given a plain string and a
				// DpString call with the same name, so only the datapool call should change.
				host.Rft.InitScriptProperties(datastore, name);
				host.Rft.SetScriptProperties("", "people.rftdp");
				string file = Path.Combine(datastore, name + ".vb");
				File.WriteAllText(file, File.ReadAllText(file).Replace("' Enter the script here.", "x(\"name\") + DpString(\"name\")"));
			}
			// Script2 is open in the editor, so its change reaches the file only when the document
			// is saved, while Script1 is rewritten on disk.
			host.Dte.Api.OpenFile(EnvDTE.Constants.vsViewKindPrimary, Path.Combine(datastore, "Script2.vb"));
			// Checks every script and finishes, once the file named is gone.
			Func<string, Action<Form>> finish = delegate (string gone)
			{
				return delegate (Form form)
				{
					TreeView tree = Dialogs.Find<TreeView>(form, delegate (TreeView t) { return true; });
					foreach (TreeNode node in tree.Nodes)
					{
						node.Checked = true;
						foreach (TreeNode child in node.Nodes)
							child.Checked = true;
					}
					((DpUpdateAssociateScriptPageControl)tree.Parent).AddToList();
					// Deleting the file after the list is built makes that script's rewrite fail
					// inside the operation.
					if (gone != null)
						File.Delete(gone);
					Dialogs.Press(form, "Finish");
				};
			};
			Dialogs.Answer(delegate { host.Rft.UpdateAssociatedScripts(datastore, datapool, "name", "fullName"); }, finish(null));
			Assert.Contains("x(\"name\") + DpString(\"fullName\")", File.ReadAllText(Path.Combine(datastore, "Script1.vb")));
			host.Dte.Api.ActiveDocument.Save("");
			Assert.Contains("x(\"name\") + DpString(\"fullName\")", File.ReadAllText(Path.Combine(datastore, "Script2.vb")));

			// A script that fails to be rewritten: the failure is shown and the operation ends.
			int waiting = Dialogs.ProgressWindows();
			// The failure message names Script1.vb and is answered with OK, and no progress window
			// stays open after the operation ends.
			string seen = Dialogs.Answer(delegate { host.Rft.UpdateAssociatedScripts(datastore, datapool, "fullName", "name"); }, finish(Path.Combine(datastore, "Script1.vb")), "OK");
			Assert.Contains("Script1.vb", seen);
			Assert.Equal(waiting, Dialogs.ProgressWindows());
		}

		[Fact]
		public void TheAssetsViewPicksAndDropsAScriptsDatapool()
		{
			host.Rft.UpdateAssets(datastore, "Script1");
			string privateDatapool = Path.Combine(datastore, "resources", "Script1.rftxdp");
			// Script1's datapool starts as its private rftxdp under resources, and
			// CreateLocalDatapool makes that file.
			Assert.Equal(privateDatapool, host.Rft.GetDatapool().Replace('\\', '/'));
			Assert.True(host.Rft.IsPrivateDatapool("resources\\Script1.rftxdp"));
			host.Rft.CreateLocalDatapool();
			Assert.True(File.Exists(privateDatapool));

			// SelectDatapoolName returns the private caption while a message showing it is
			// answered with OK.
			string seen = Dialogs.Answer(delegate { Assert.Equal("<Private datapool>", host.Rft.SelectDatapoolName()); }, "OK");
			Assert.Contains("<Private datapool>", seen);
			string picked = null;
			Dialogs.Answer(delegate { picked = host.Rft.AskTestDatapoolName(datastore, "people.rftdp", false); }, "OK");
			Assert.Equal("people.rftdp", picked);

			// Setting the stored datapool to people.rftdp changes the caption; the private file is
			// deleted only after Yes, and removing the association after Yes drops the dataset
			// line from the rftdef.
			host.Rft.SetStoreDatapool("people.rftdp");
			Assert.True(host.Rft.IsDatapool(datapool));
			Assert.Equal("people.rftdp", host.Rft.GetDatapoolCaption());
			Dialogs.Answer(delegate { host.Rft.AskToDeletePrivateDatapool(); }, "Yes");
			Assert.False(File.Exists(privateDatapool));
			Dialogs.Answer(delegate { host.Rft.RemoveDatapoolAssociation(); }, "Yes");
			Assert.DoesNotContain("dataset=", File.ReadAllText(Path.Combine(datastore, "resources", "Script1.rftdef")));
		}
	}
}
