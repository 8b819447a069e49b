/*
 * Tests the asset view of a script: the test objects, verification points, map and datapool that a
 * VB script in a new datastore owns, and how they are opened, deleted and renamed. The constructor
 * builds the same fixture for each test: a datastore, an engine settings file named through
 * FT_ENGINE_SETTINGS, Script1 created and opened in the editor, two verification points inserted,
 * and the assets loaded with UpdateAssets. Console output is captured from then on so that tests
 * can read what the engine printed. Dispose puts the console back and clears the variable, because
 * both are process-wide and would otherwise reach other tests.
 */
using System;
using System.IO;
using EnvDTE;
using Xunit;

namespace Tests
{
	public class AssetTests : IDisposable
	{
		private readonly Host host = new Host();
		private readonly string datastore;
		private readonly string settings;
		/// <summary>
		/// Receives Console output only once the constructor has finished, so it holds just what
		/// the test's own calls print.
		/// </summary>
		private readonly StringWriter engine = new StringWriter();
		private readonly TextWriter console = Console.Out;

		public AssetTests()
		{
			datastore = Path.Combine(host.Folder, "ds1");
			host.Rft.CreateDatastore(datastore, "ds1", true);
			settings = Path.Combine(host.Folder, "engine.properties");
			Environment.SetEnvironmentVariable("FT_ENGINE_SETTINGS", settings);
			// Written before the script is created; the tests below find button1 and text1 as
			// Script1's test objects and button1().Click() in its code.
			File.WriteAllText(settings, "record.lines=button1().Click() ;; text1().Click()\nrecord.testobjects=button1:Button;text1:Text\n");
			// The wizard raised by the call is answered with Finish.
			Dialogs.Answer(delegate { host.Rft.CreateScript(datastore, Path.Combine(datastore, "Script1.vb"), "vb", false, false); }, "Finish");
			host.Dte.Api.OpenFile(Constants.vsViewKindPrimary, Path.Combine(datastore, "Script1.vb"));
			foreach (string vp in new[] { "vp1", "vp2" })
			{
				File.WriteAllText(settings, "pick.vp=" + vp + ":Data:button1\n");
				((TextSelection)host.Dte.Api.ActiveDocument.Selection).MoveToLineAndOffset(13, 1, false);
				host.Rft.InsertVP();
			}
			// Loads Script1's assets, which the Get* calls in the tests step through.
			host.Rft.UpdateAssets(datastore, "Script1");
			Console.SetOut(engine);
		}

		public void Dispose()
		{
			Console.SetOut(console);
			Environment.SetEnvironmentVariable("FT_ENGINE_SETTINGS", null);
		}

		[Fact]
		public void TheViewListsTheScriptsAssets()
		{
			// Both captions name private assets, and each GetNext call gives null after the last
			// item.
			Assert.Equal("<Private map>", host.Rft.GetMapCaption());
			Assert.Equal("<Private datapool>", host.Rft.GetDatapoolCaption());
			Assert.Equal("resources\\Script1.rftxdp", host.Rft.GetDatapoolName());
			Assert.Equal("button1", host.Rft.GetFirstTestObjectName());
			Assert.Equal("text1", host.Rft.GetNextTestObjectName());
			Assert.Null(host.Rft.GetNextTestObjectName());
			Assert.Equal("vp1", host.Rft.GetFirstVPName());
			Assert.Equal("vp2", host.Rft.GetNextVPName());
			Assert.Null(host.Rft.GetNextVPName());
			Assert.Equal("button", host.Rft.GetRole("button1"));

			// Taking text1's line out of the private map leaves that test object without a map
			// entry, which GetRole reports as deleted.
			string map = Path.Combine(datastore, "resources", "Script1.rftxmap");
			File.WriteAllText(map, File.ReadAllText(map).Replace("obj2=text1|Text", ""));
			Assert.Equal("deleted", host.Rft.GetRole("text1"));
		}

		[Fact]
		public void AssetsOpenInTheEnginesEditor()
		{
			// Counted before and after, so a progress window left open by any of the opening calls
			// fails the test.
			int waiting = Dialogs.ProgressWindows();
			host.Rft.OpenTestObject("text1");
			host.Rft.OpenVP("vp2");
			host.Rft.OpenMap();
			host.Rft.EditFile(datastore, "other.rftmap", "obj9", "Script1");
			Assert.Equal(waiting, Dialogs.ProgressWindows());
			string opened = engine.ToString();
			// text1 is obj2 in the private map (the entry the listing test removes), so opening it
			// goes to the map at obj2.
			Assert.Contains("Script1.rftxmap at obj2 for Script1", opened);
			Assert.Contains("Script1.vp2.base.rftvp for Script1", opened);
			Assert.Contains("other.rftmap at obj9 for Script1", opened);
			// button1 is obj1 in the map, and the highlight request shows up in the captured
			// console output.
			host.Rft.HighlightTestObject("button1");
			Assert.Contains("engine: highlighted obj1", engine.ToString());
			host.Rft.InterfaceSummary("button1");
			// The interface summary is shown through a help command written to the host's output.
			Assert.Contains("command: Help.F1Help RFT.interface.Button.htm", host.Output.ToString());
		}

		[Fact]
		public void SelectedAssetsAreDeletedAfterTheConfirmation()
		{
			// Selects vp1, text1 and the private datapool; answering No must leave every file in
			// place.
			host.Rft.ClearSelectedAssets();
			host.Rft.AddSelectedVPName("vp1");
			host.Rft.AddSelectedTestObjectName("text1");
			host.Rft.AddPrivateDatapool();
			Dialogs.Answer(delegate { host.Rft.DeleteSelectedAssets(); }, "No");
			Assert.True(File.Exists(Path.Combine(datastore, "resources", "Script1.vp1.base.rftvp")));

			// The private datapool file is created empty so that its deletion can be seen.
			File.WriteAllText(Path.Combine(datastore, "resources", "Script1.rftxdp"), "");
			Dialogs.Answer(delegate { host.Rft.DeleteSelectedAssets(); }, "Yes");
			Assert.False(File.Exists(Path.Combine(datastore, "resources", "Script1.vp1.base.rftvp")));
			Assert.False(File.Exists(Path.Combine(datastore, "resources", "Script1.rftxdp")));
			// Only the unselected assets remain: vp2 and button1.
			Assert.Equal("vp2", host.Rft.GetFirstVPName());
			Assert.Null(host.Rft.GetNextVPName());
			Assert.Equal("button1", host.Rft.GetFirstTestObjectName());
			Assert.Null(host.Rft.GetNextTestObjectName());
		}

		[Fact]
		public void RenamingATestObjectRenamesItsCalls()
		{
			// Another document is active: the script's calls are renamed, not that document's.
			string notes = Path.Combine(datastore, "notes.txt");
			// The notes file holds text that looks like a call to button1, to show that the rename
			// leaves it alone.
			File.WriteAllText(notes, "button1(");
			host.Dte.Api.ItemOperations.OpenFile(notes, Constants.vsViewKindTextView);
			host.Rft.RenameAsset("button1", "okButton", true);
			Assert.Contains("okButton().Click()", File.ReadAllText(Path.Combine(datastore, "Script1.vb")));
			Assert.Equal("button1(", File.ReadAllText(notes));
			Assert.Contains("Protected Function okButton()", File.ReadAllText(Path.Combine(datastore, "resources", "Script1Helper.vb")));
			// No document is open.
			while (host.Dte.Api.ActiveDocument != null)
				host.Dte.Api.ActiveDocument.Close(vsSaveChanges.vsSaveChangesYes);
			// With no editor open, the rename works on the files: the VP's base file takes the new
			// name and its call becomes vpLastVP().
			host.Rft.RenameAsset("vp2", "vpLast", false);
			Assert.True(File.Exists(Path.Combine(datastore, "resources", "Script1.vpLast.base.rftvp")));
			Assert.Contains("vpLastVP().PerformTest()", File.ReadAllText(Path.Combine(datastore, "Script1.vb")));

			// Renaming to a name already taken, or to one that starts with a digit, shows a
			// message that is answered with OK and then throws.
			string seen = Dialogs.Answer(delegate { Assert.ThrowsAny<Exception>(delegate { host.Rft.RenameAsset("text1", "okButton", true); }); }, "OK");
			Assert.Contains("asset named okButton already", seen);
			seen = Dialogs.Answer(delegate { Assert.ThrowsAny<Exception>(delegate { host.Rft.RenameAsset("text1", "1x", true); }); }, "OK");
			Assert.Contains("not a valid name", seen);
		}
	}
}
