/*
 * Drives the test-object-map commands through their wizards against a fresh datastore, then checks
 * the map files and script definitions they leave behind. The constructor creates a datastore with
 * two scripts. Before each script it rewrites an engine settings file, so Script1 is expected to
 * record button1:Button and Script2 text1:Text. FT_ENGINE_SETTINGS points at that file, and
 * Dispose clears it. Pick builds a wizard answer that selects scripts, ticks boxes and presses
 * Finish, and the tests pass it to Dialogs.Answer around a CreateMap or MergeMap call before
 * reading the resulting .rftmap text.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
	/// <summary>
	/// xUnit builds a new instance, and so a new Host and datastore, for every test, and calls
	/// Dispose after each one to clear the process-wide variable the constructor set.
	/// </summary>
	public class MapTests : IDisposable
	{
		private readonly Host host = new Host();
		private readonly string datastore;

		public MapTests()
		{
			datastore = Path.Combine(host.Folder, "ds1");
			host.Rft.CreateDatastore(datastore, "ds1", true);
			string settings = Path.Combine(host.Folder, "engine.properties");
			// The variable must be set before the first CreateScript, which the test expects to
			// read record.testobjects from this file.
			Environment.SetEnvironmentVariable("FT_ENGINE_SETTINGS", settings);
			File.WriteAllText(settings, "record.testobjects=button1:Button\n");
			Dialogs.Answer(delegate { host.Rft.CreateScript(datastore, Path.Combine(datastore, "Script1.vb"), "vb", false, false); }, "Finish");
			// The file is rewritten between the two scripts so each script's private map gets a
			// different object: button1 for Script1 and text1 for Script2. The tests tell the
			// scripts apart by that content.
			File.WriteAllText(settings, "record.testobjects=text1:Text\n");
			Dialogs.Answer(delegate { host.Rft.CreateScript(datastore, Path.Combine(datastore, "Script2.vb"), "vb", false, false); }, "Finish");
		}

		public void Dispose()
		{
			// Environment variables are process-wide, so leaving it set could let this folder's
			// settings reach other tests that create scripts.
			Environment.SetEnvironmentVariable("FT_ENGINE_SETTINGS", null);
		}

		/// <summary>
		/// Selects the listed assets of the wizard's page, ticks its boxes and finishes.
		/// </summary>
		private static Action<Form> Pick(string[] assets, params string[] boxes)
		{
			return delegate (Form form)
			{
				// The always-true predicate takes whichever ListView Find returns, so the page is
				// expected to hold a single list of scripts.
				ListView list = Dialogs.Find<ListView>(form, delegate (ListView l) { return true; });
				RadioButton copy = Dialogs.Find<RadioButton>(form, delegate (RadioButton r) { return r.Text.StartsWith("Copy"); });
				// The null check lets the same answer serve a page with no Copy option. With an
				// empty asset array the page's own default option stays in force, which
				// AnEmptySharedMapIsCreated relies on.
				if (copy != null && assets.Length > 0)
					copy.Checked = true;
				foreach (ListViewItem item in list.Items)
					item.Selected = Array.IndexOf(assets, item.Text) >= 0;
				foreach (string box in boxes)
					Dialogs.Find<CheckBox>(form, delegate (CheckBox c) { return c.Text.StartsWith(box); }).Checked = true;
				Dialogs.Press(form, "Finish");
			};
		}

		[Fact]
		public void AnEmptySharedMapIsCreated()
		{
			string map = Path.Combine(datastore, "Empty.rftmap");
			bool created = false;
			// With no assets given, the test expects a map holding only its header line.
			Dialogs.Answer(delegate { created = host.Rft.CreateMap(datastore, map); }, Pick(new string[0]));
			Assert.True(created);
			Assert.True(File.Exists(map));
			// Line endings are normalized so the comparison holds whether the map was written with
			// CRLF or LF.
			Assert.Equal("# test object map\n", File.ReadAllText(map).Replace("\r\n", "\n"));
		}

		[Fact]
		public void AMapIsMadeFromScriptsAndTheyAreReconnected()
		{
			string map = Path.Combine(datastore, "Shared.rftmap");
			// The two ticked boxes are expected to reconnect the chosen scripts to the new map and
			// make it the default map; the next asserts check this in Script1's definition and
			// through IsDefaultMap.
			Dialogs.Answer(delegate { host.Rft.CreateMap(datastore, map); }, Pick(new[] { "Script1", "Script2" }, "Reconnect", "Make this"));
			string text = File.ReadAllText(map);
			Assert.Contains("button1|Button", text);
			Assert.Contains("text1|Text", text);
			Assert.Contains("map=Shared.rftmap", File.ReadAllText(Path.Combine(datastore, "resources", "Script1.rftdef")));
			Assert.True(host.Rft.IsDefaultMap(datastore, map));

			string picked = null;
			// The text box gets a bare file name, and AskTestObjectMapName must return it
			// unchanged after showing a dialog with the expected title.
			string seen = Dialogs.Answer(delegate { picked = host.Rft.AskTestObjectMapName(datastore, "x"); },
				(Action<Form>)delegate (Form form)
				{
					Dialogs.Find<TextBox>(form, delegate (TextBox t) { return true; }).Text = "Shared.rftmap";
					Dialogs.Press(form, "OK");
				});
			Assert.Contains("Select a Test Object Map", seen);
			Assert.Equal("Shared.rftmap", picked);
		}

		[Fact]
		public void ScriptsTestObjectsAreMergedIntoAMap()
		{
			string map = Path.Combine(datastore, "Merged.rftmap");
			Dialogs.Answer(delegate { host.Rft.CreateMap(datastore, map); }, Pick(new[] { "Script1" }));
			// Creating the map from Script1 and then merging Script2 must leave the objects of
			// both scripts in one map.
			Dialogs.Answer(delegate { host.Rft.MergeMap(datastore, map); }, Pick(new[] { "Script2" }));
			string text = File.ReadAllText(map);
			Assert.Contains("button1|Button", text);
			Assert.Contains("text1|Text", text);
			// Host.Output is expected to log the IDE commands run, and a status refresh must
			// follow the merge.
			Assert.Contains("command: File.RefreshStatus", host.Output.ToString());
		}

		[Fact]
		public void AnEmptyMapTakesNoTestObjectsOfAScriptSelectedBefore()
		{
			string map = Path.Combine(datastore, "Empty.rftmap");
			Dialogs.Answer(delegate { host.Rft.CreateMap(datastore, map); }, (Action<Form>)delegate (Form form)
			{
				Dialogs.Find<RadioButton>(form, delegate (RadioButton r) { return r.Text.StartsWith("Copy"); }).Checked = true;
				Dialogs.Find<ListView>(form, delegate (ListView l) { return true; }).Items[0].Selected = true;
				// Copy is chosen and a script selected first, then the empty option replaces them;
				// the map must still be empty, so the earlier selection must not carry over.
				Dialogs.Find<RadioButton>(form, delegate (RadioButton r) { return r.Text.StartsWith("Create an empty"); }).Checked = true;
				Dialogs.Press(form, "Finish");
			});
			Assert.Equal("# test object map\n", File.ReadAllText(map).Replace("\r\n", "\n"));
		}

		[Fact]
		public void AScriptWithoutAMapGivesNoTestObjects()
		{
			// With Script2's definition given a null map entry, the script has no objects to copy,
			// so the new map must hold only the header.
			Host.Define(datastore, "Script2", "map", null);
			string map = Path.Combine(datastore, "FromNone.rftmap");
			Dialogs.Answer(delegate { host.Rft.CreateMap(datastore, map); }, Pick(new[] { "Script2" }));
			Assert.Equal("# test object map\n", File.ReadAllText(map).Replace("\r\n", "\n"));
		}
	}
}
