/*
 * Tests inserting picked objects, verification points, recordings, data-driven commands and script
 * calls at the caret in Script1. The constructor creates datastore ds1 with Script1 and Script2,
 * writes an engine.properties file holding the objects, lines and values the engine reports, and
 * points FT_ENGINE_SETTINGS at it; Dispose clears the variable again. OpenAt places the caret,
 * Saved saves the document and reads the file, and Reopened waits for actions that close the
 * script to open it again before the file is read.
 */
using System;
using System.IO;
using EnvDTE;
using Xunit;

namespace Tests
{
	public class InsertTests : IDisposable
	{
		private readonly Host host = new Host();
		private readonly string datastore;
		private readonly string settings;

		public InsertTests()
		{
			datastore = Path.Combine(host.Folder, "ds1");
			host.Rft.CreateDatastore(datastore, "ds1", true);
			foreach (string name in new[] { "Script1", "Script2" })
				Dialogs.Answer(delegate { host.Rft.CreateScript(datastore, Path.Combine(datastore, name + ".vb"), "vb", true, false); }, "Finish");
			settings = Path.Combine(host.Folder, "engine.properties");
			// Entries are separated by ';' and their fields by ':'; the data-driven entry gives
			// two columns, name1 and age1, whose values Ann and 31 become the datapool's single
			// row.
			File.WriteAllText(settings, "pick.testobject=button1:Button\npick.vp=vp1:Data:text1\nrecord.lines=recorded1().Click()\nrecord.testobjects=recorded1:Button\npick.datadriven=name1:Text:Ann;age1:Text:31\n");
			Environment.SetEnvironmentVariable("FT_ENGINE_SETTINGS", settings);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("FT_ENGINE_SETTINGS", null);
		}

		/// <summary>
		/// Opens Script1 with the caret at the start of the line that holds the text.
		/// </summary>
		private TextSelection OpenAt(string text)
		{
			string file = Path.Combine(datastore, "Script1.vb");
			host.Dte.Api.OpenFile(Constants.vsViewKindPrimary, file);
			string[] lines = File.ReadAllLines(file);
			// FindIndex is zero-based, so adding 1 gives the one-based line number that
			// MoveToLineAndOffset takes; offset 1 is the start of the line.
			int line = Array.FindIndex(lines, delegate (string l) { return l.Contains(text); }) + 1;
			TextSelection selection = (TextSelection)host.Dte.Api.ActiveDocument.Selection;
			selection.MoveToLineAndOffset(line, 1, false);
			return selection;
		}

		private string Saved()
		{
			// Saving first makes the file on disk hold what was just inserted.
			host.Dte.Api.ActiveDocument.Save("");
			return File.ReadAllText(Path.Combine(datastore, "Script1.vb"));
		}

		/// <summary>
		/// Script1's lines once the action that closed it has opened it again.
		/// </summary>
		private string[] Reopened()
		{
			// Polls every 20 ms for up to 10 seconds until a document is active again, then reads
			// the file even if the wait ran out.
			DateTime until = DateTime.Now.AddSeconds(10);
			while (host.Dte.Api.ActiveDocument == null && DateTime.Now < until)
				System.Threading.Thread.Sleep(20);
			return File.ReadAllLines(Path.Combine(datastore, "Script1.vb"));
		}

		[Fact]
		public void TestObjectsAndVerificationPointsGoToTheCaret()
		{
			OpenAt("Enter the script here");
			host.Rft.InsertTestObject();
			// The expected text shows the insertion directly after the line's existing text,
			// followed by a member-list command.
			Assert.Contains("' Enter the script here.button1().", Saved());
			Assert.Contains("command: Edit.ListMembers", host.Output.ToString());
			// The picked object also gets an accessor in the script's helper.
			Assert.Contains("Protected Function button1()", File.ReadAllText(Path.Combine(datastore, "resources", "Script1Helper.vb")));

			OpenAt("Return Nothing");
			host.Rft.InsertVP();
			Assert.Contains("Return Nothingvp1VP().PerformTest()", Saved());
			// The verification point gets a baseline file under resources named after the script
			// and the point.
			Assert.True(File.Exists(Path.Combine(datastore, "resources", "Script1.vp1.base.rftvp")));

			OpenAt("Return Nothing");
			host.Rft.InsertAssetAtCursor("text1", true);
			Assert.Contains("text1().", Saved());
		}

		[Fact]
		public void ARecordingGoesAfterTheCaretLine()
		{
			OpenAt("Enter the script here");
			// The recording closes and reopens the script, so the file is read through Reopened
			// rather than Saved.
			host.Rft.InsertRecording();
			string[] lines = Reopened();
			int at = Array.FindIndex(lines, delegate (string l) { return l.Contains("Enter the script here"); });
			Assert.Equal("recorded1().Click()", lines[at + 1].Trim());
			Assert.Contains("recorded1", File.ReadAllText(Path.Combine(datastore, "resources", "Script1Helper.vb")));
		}

		[Fact]
		public void OnlyALargeSharedMapIsOpenedAfterARecording()
		{
			string map = Path.Combine(datastore, "resources", "Script1.rftxmap");
			// Forty entries make Script1's private map large; recording with it opens no editor,
			// while the same content as the shared map is opened.
			for (int i = 0; i < 40; i++)
				File.AppendAllText(map, "obj" + (i + 10) + "=object" + i + "|Button\n");
			Action record = delegate
			{
				OpenAt("Enter the script here");
				host.Rft.InsertRecording();
				Reopened();
			};
			Assert.DoesNotContain("engine editor: opened", Host.Printed(record));
			File.Copy(map, Path.Combine(datastore, "Shared.rftmap"));
			Host.Define(datastore, "Script1", "map", "Shared.rftmap");
			Assert.Contains("engine editor: opened " + Path.Combine(datastore, "Shared.rftmap"), Host.Printed(record));

			// A shared map missing on disk is not measured, and the recording still goes in.
			Host.Define(datastore, "Script1", "map", "Missing.rftmap");
			// Counts recorded lines before and after, to show that exactly one more recording went
			// in.
			Func<int> recordings = delegate { return Array.FindAll(File.ReadAllLines(Path.Combine(datastore, "Script1.vb")), delegate (string l) { return l.Contains("recorded1().Click()"); }).Length; };
			int before = recordings();
			Assert.DoesNotContain("engine editor: opened", Host.Printed(record));
			Assert.Equal(before + 1, recordings());
		}

		[Fact]
		public void AScriptWithoutAMapRecordsIntoItsPrivateMap()
		{
			string definition = Path.Combine(datastore, "resources", "Script1.rftdef");
			// Dropping the map key leaves the script without a map, so recording sets the key to
			// its private map and writes the recorded object there.
			Host.Define(datastore, "Script1", "map", null);
			OpenAt("Enter the script here");
			host.Rft.InsertRecording();
			Reopened();
			Assert.Contains("map=resources\\Script1.rftxmap", File.ReadAllText(definition));
			Assert.Contains("recorded1|Button", File.ReadAllText(Path.Combine(datastore, "resources", "Script1.rftxmap")));
		}

		[Fact]
		public void ADataDrivenCommandGoesToTheCaretWithItsDatapoolColumns()
		{
			OpenAt("Enter the script here");
			host.Rft.InsertDataDrivenCommand();
			string[] lines = Reopened();
			int at = Array.FindIndex(lines, delegate (string l) { return l.Contains("Enter the script here"); });
			// Both commands go above the caret line, the first with twelve spaces of indentation.
			Assert.Equal("            name1().InputKeys(DpString(\"name1\"))", lines[at - 2]);
			Assert.Equal("age1().InputKeys(DpString(\"age1\"))", lines[at - 1].Trim());
			Assert.Contains("Protected Function age1()", File.ReadAllText(Path.Combine(datastore, "resources", "Script1Helper.vb")));
			// The datapool file is found anywhere under the datastore; its columns are Strings and
			// its row is tab-separated.
			string datapool = Directory.GetFiles(datastore, "*.rftxdp", SearchOption.AllDirectories)[0];
			Assert.Equal("column=name1|String\ncolumn=age1|String\nrow=Ann\t31\n", File.ReadAllText(datapool));
		}

		[Fact]
		public void CallsToScriptsAreInserted()
		{
			OpenAt("Enter the script here");
			host.Rft.InsertAsCallScript(datastore, Path.Combine(datastore, "Script2.vb"), false);
			Assert.Contains("CallScript(\"Script2\")", Saved());

			OpenAt("Return Nothing");
			// Script1 asking to call a script of its own datastore gets a comment saying that a
			// script cannot call itself.
			Dialogs.Answer(delegate { host.Rft.InsertAsCallScript(datastore, datastore, true); }, "No");
			string text = Saved();
			Assert.Contains("' A script cannot call itself (Script1).", text);

			string other = Path.Combine(host.Folder, "ds2");
			host.Rft.CreateDatastore(other, "ds2", true);
			Dialogs.Answer(delegate { host.Rft.CreateScript(other, Path.Combine(other, "Other.vb"), "vb", true, false); }, "Finish");
			OpenAt("Return Nothing");
			// A script from another datastore is refused with a message.
			string seen = Dialogs.Answer(delegate { host.Rft.InsertAsCallScript(other, Path.Combine(other, "Other.vb"), false); }, "OK");
			Assert.Contains("not in the datastore of the open script", seen);
		}

		[Fact]
		public void InsertionNeedsTheCaretInsideABody()
		{
			// The caret on the declaration line is outside any body, so nothing is inserted.
			OpenAt("Public Function TestMain");
			string seen = Dialogs.Answer(delegate { host.Rft.InsertTestObject(); }, "OK");
			Assert.Contains("inside a Sub or Function", seen);
			Assert.DoesNotContain("button1().", Saved());

			string file = Path.Combine(datastore, "Script1.vb");
			// The document is closed without saving so the file can be rewritten with its
			// declaration split by a line continuation.
			host.Dte.Api.ActiveDocument.Close(vsSaveChanges.vsSaveChangesNo);
			File.WriteAllText(file, File.ReadAllText(file).Replace("Public Function TestMain(ByVal args() As Object) As Object", "Public Function TestMain(ByVal args() As Object) _\n            As Object"));
			OpenAt("Enter the script here");
			host.Rft.InsertTestObject();
			// With the split declaration, the line inside still counts as inside the body.
			Assert.Contains("Enter the script here.button1().", Saved());
		}
	}
}
