/*
 * Covers script creation and the commands that act on a script: files written from templates,
 * recorded scripts, name checks, helper superclasses, script properties and selection in the
 * solution explorer. Each test gets a fresh datastore from the constructor, and Create wraps
 * CreateScript in a wizard answered with Finish. Many commands take no script argument:
 * UpdateAssets or InitScriptProperties first makes a script current, and later calls such as
 * GetScriptName, HasSuperScript or GetScriptProperties answer for that script.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Rational.Test.Ft.VisualStudio;
using Xunit;

namespace Tests
{
	public class ScriptTests
	{
		private readonly Host host = new Host();
		private readonly string datastore;

		public ScriptTests()
		{
			datastore = Path.Combine(host.Folder, "ds1");
			host.Rft.CreateDatastore(datastore, "ds1", true);
		}

		private bool Create(string relative, bool empty)
		{
			bool created = false;
			// The caller's empty flag is passed as the fourth argument;
			// ARecordedScriptHoldsWhatTheRecorderMet passes false to get a recorded body.
			Dialogs.Answer(delegate { created = host.Rft.CreateScript(datastore, Path.Combine(datastore, relative), "vb", empty, false); }, "Finish");
			return created;
		}

		[Fact]
		public void NewScriptsGetScriptHelperAndDefinitionFromTheTemplates()
		{
			Assert.True(Create("Script1.vb", true));
			// A script in a subfolder takes that folder as its namespace, and its helper and
			// definition go into the same subfolder under resources.
			Assert.True(Create(Path.Combine("pkg", "Script2.vb"), true));
			string script = File.ReadAllText(Path.Combine(datastore, "pkg", "Script2.vb"));
			Assert.Contains("Namespace pkg", script);
			Assert.Contains("Public Class Script2", script);
			Assert.Contains("Inherits Script2Helper", script);
			string helper = File.ReadAllText(Path.Combine(datastore, "resources", "pkg", "Script2Helper.vb"));
			Assert.Contains("Public MustInherit Class Script2Helper", helper);
			Assert.Contains("Helper of script pkg.Script2:", helper);
			Assert.Contains("Inherits RationalTestScript", helper);
			string definition = File.ReadAllText(Path.Combine(datastore, "resources", "pkg", "Script2.rftdef"));
			// Definition paths use backslashes and are relative to the datastore, with the private
			// map and datapool named after the script.
			Assert.Contains("map=resources\\pkg\\Script2.rftxmap", definition);
			Assert.Contains("dataset=resources\\pkg\\Script2.rftxdp", definition);
			Assert.Contains("iterator=Rational.Test.Ft.Datapool.DatapoolIteratorSequential", definition);

			// UpdateAssets makes pkg.Script2 the current script for the name-less calls that
			// follow.
			host.Rft.UpdateAssets(datastore, "pkg.Script2");
			Assert.True(host.Rft.IsScript());
			Assert.Equal("pkg.Script2", host.Rft.GetScriptName());
			Assert.Equal("Script2Helper", host.Rft.GetScriptHelperCaption());
			Assert.Equal("....Script2", host.Rft.GetScriptText(1, "Arial", 10));
			Assert.False(host.Rft.HasSuperScript());
			Assert.Equal("RationalTestScript", host.Rft.GetSuperScriptCaption());
		}

		[Fact]
		public void ARecordedScriptHoldsWhatTheRecorderMet()
		{
			// The IDE states are fixed before recording, and the test expects the main window to
			// be Normal again afterward.
			host.Rft.SetIDEStateValues(1, 1, 2);
			string settings = Path.Combine(host.Folder, "engine.properties");
			// Two recorded lines are joined by ";;" and two test objects are listed. The recorder
			// is expected to name the objects obj1 and obj2 in order, which the helper and
			// private-map checks rely on.
			File.WriteAllText(settings, "record.lines=button1().Click() ;; text1().SetText(\"x\")\nrecord.testobjects=button1:Button;text1:Text\n");
			Environment.SetEnvironmentVariable("FT_ENGINE_SETTINGS", settings);
			// try/finally clears the process-wide variable even if creation fails, so other tests
			// cannot pick up these settings.
			try
			{
				Assert.True(Create("Recorded.vb", false));
			}
			finally
			{
				Environment.SetEnvironmentVariable("FT_ENGINE_SETTINGS", null);
			}
			Assert.Contains("button1().Click()", File.ReadAllText(Path.Combine(datastore, "Recorded.vb")));
			Assert.Contains("Return GetMappedTestObject(\"obj2\")", File.ReadAllText(Path.Combine(datastore, "resources", "RecordedHelper.vb")));
			Assert.Contains("obj1=button1|Button", File.ReadAllText(Path.Combine(datastore, "resources", "Recorded.rftxmap")));
			Form main = (Form)Control.FromHandle(host.Dte.Api.MainWindow.HWnd);
			Assert.Equal(FormWindowState.Normal, main.WindowState);
		}

		[Fact]
		public void TheEngineCallbacksReachTheWizard()
		{
			host.Dte.Api.Windows.Item(EnvDTE.Constants.vsext_wk_SProjectWindow);
			Dialogs.Answer(delegate
			{
				// The script is started through the IDE's static accessor. The loop pumps Windows
				// messages so the wizard can open and be answered, until the definition appears or
				// 20 seconds pass; the assert after the loop decides the result.
				rational_ide.GetIDE().CreateNewScript(datastore);
				DateTime until = DateTime.Now.AddSeconds(20);
				while (!File.Exists(Path.Combine(datastore, "resources", "Script1.rftdef")) && DateTime.Now < until)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(20);
				}
			}, "Finish");
			Assert.True(File.Exists(Path.Combine(datastore, "Script1.vb")));
		}

		[Fact]
		public void IllegalNamesShowTheErrorAndThrow()
		{
			// Each bad name must both show an error, answered with OK, and throw; ThrowsAny
			// accepts any exception type.
			string seen = Dialogs.Answer(delegate { Assert.ThrowsAny<Exception>(delegate { host.Rft.VerifyScriptName(datastore, Path.Combine(datastore, "a.b.vb"), "vb"); }); }, "OK");
			Assert.Contains("cannot contain a period", seen);
			// A folder named Same makes the script name Same.vb clash with it.
			Directory.CreateDirectory(Path.Combine(datastore, "Same"));
			seen = Dialogs.Answer(delegate { Assert.ThrowsAny<Exception>(delegate { host.Rft.VerifyScriptName(datastore, Path.Combine(datastore, "Same.vb"), "vb"); }); }, "OK");
			Assert.Contains("folder of that name", seen);
			seen = Dialogs.Answer(delegate { Assert.ThrowsAny<Exception>(delegate { host.Rft.VerifyTestFolderName("1bad", "vb"); }); }, "OK");
			Assert.Contains("not a valid folder name", seen);
			// Valid names, nested or not, must pass without throwing.
			host.Rft.VerifyScriptName(datastore, Path.Combine(datastore, "pkg", "Good.vb"), "vb");
			host.Rft.VerifyTestFolderName("good", "vb");

			Assert.True(Create("Script1.vb", true));
			bool created = true;
			// Recreating Script1 answers the wizard with Finish and the exists-already error with
			// OK, and CreateScript must return false.
			seen = Dialogs.Answer(delegate { created = host.Rft.CreateScript(datastore, Path.Combine(datastore, "Script1.vb"), "vb", true, false); }, "Finish", "OK");
			Assert.False(created);
			Assert.Contains("exists already", seen);
		}

		[Fact]
		public void HelperSuperclassesAreWrittenListedAndPicked()
		{
			Assert.True(host.Rft.CreateSuperClass(datastore, Path.Combine(datastore, "lib", "MyBase.vb"), "vb"));
			Assert.True(host.Rft.CreateUtilityClass(datastore, Path.Combine(datastore, "lib", "Util.vb"), "vb"));
			Assert.Contains("Public MustInherit Class MyBase", File.ReadAllText(Path.Combine(datastore, "lib", "MyBase.vb")));
			Assert.Contains("Public Class Util", File.ReadAllText(Path.Combine(datastore, "lib", "Util.vb")));

			string picked = null;
			// The text box takes a dotted class name, and AskBaseClassName must return exactly
			// what was typed.
			string seen = Dialogs.Answer(delegate { picked = host.Rft.AskBaseClassName(datastore, "vb", "RationalTestScript", true); },
				(Action<Form>)delegate (Form form)
				{
					Dialogs.Find<TextBox>(form, delegate (TextBox t) { return true; }).Text = "lib.MyBase";
					Dialogs.Press(form, "OK");
				});
			Assert.Equal("lib.MyBase", picked);

			Assert.True(Create("Script1.vb", true));
			host.Rft.UpdateAssets(datastore, "Script1");
			// AskSuperScriptName acts on the current script set by UpdateAssets; only its effect
			// is checked, after UpdateAssets reloads Script1.
			Dialogs.Answer(delegate { picked = host.Rft.AskSuperScriptName(); },
				(Action<Form>)delegate (Form form)
				{
					Dialogs.Find<TextBox>(form, delegate (TextBox t) { return true; }).Text = "lib.MyBase";
					Dialogs.Press(form, "OK");
				});
			host.Rft.UpdateAssets(datastore, "Script1");
			Assert.True(host.Rft.HasSuperScript());
			Assert.Equal("lib.MyBase", host.Rft.GetSuperScriptCaption());
			host.Rft.OpenSuperScript();
			// OpenSuperScript must open the superclass source as the active document.
			Assert.Equal("MyBase.vb", host.Dte.Api.ActiveDocument.Name);

			string helper = Path.Combine(datastore, "resources", "Script1Helper.vb");
			// The helper is overwritten with junk so that UpdateHelper must regenerate it. The
			// script is opened first because UpdateHelper takes no script argument.
			File.WriteAllText(helper, "stale");
			host.Dte.Api.OpenFile(EnvDTE.Constants.vsViewKindPrimary, Path.Combine(datastore, "Script1.vb"));
			host.Rft.UpdateHelper();
			Assert.Contains("Inherits lib.MyBase", File.ReadAllText(helper));
		}

		[Fact]
		public void ScriptPropertiesAreStoredInTheDefinition()
		{
			Assert.True(Create("Script1.vb", true));
			// InitScriptProperties loads Script1's properties for the get and set calls; loading
			// again later proves that the setters wrote to the definition.
			host.Rft.InitScriptProperties(datastore, "Script1");
			string superclass, datapool, map;
			host.Rft.GetScriptProperties(out superclass, out datapool, out map);
			Assert.Equal("", superclass);
			Assert.Equal(host.Rft.GetDefaultDatapoolName(), datapool);
			// A script without a shared map reports the literal "<Private map>".
			Assert.Equal("<Private map>", map);
			host.Rft.SetScriptProperties("lib.MyBase", "shared.rftdp");
			host.Rft.SetIteratorClass("Rational.Test.Ft.Datapool.DatapoolIteratorRandom");
			host.Rft.InitScriptProperties(datastore, "Script1");
			host.Rft.GetScriptProperties(out superclass, out datapool, out map);
			Assert.Equal("lib.MyBase", superclass);
			Assert.Equal("shared.rftdp", datapool);
			Assert.Equal("Rational.Test.Ft.Datapool.DatapoolIteratorRandom", host.Rft.GetIteratorClass());
			Assert.Equal("RationalTestScript", host.Rft.GetDefaultScriptBaseClassName());
		}

		[Fact]
		public void TheActiveScriptIsSelectedInTheSolutionExplorer()
		{
			Create(Path.Combine("pkg", "Script2.vb"), true);
			// The script is opened and made current before SelectCurrentItem, which takes no path.
			host.Dte.Api.OpenFile(EnvDTE.Constants.vsViewKindPrimary, Path.Combine(datastore, "pkg", "Script2.vb"));
			host.Rft.UpdateAssets(datastore, "pkg.Script2");
			host.Rft.SelectCurrentItem();
			EnvDTE.UIHierarchy explorer = (EnvDTE.UIHierarchy)host.Dte.Api.Windows.Item(EnvDTE.Constants.vsext_wk_SProjectWindow).Object;
			// GetItem takes a backslash path from the top node, here the name of the host folder.
			Assert.True(explorer.GetItem(Path.GetFileName(host.Folder) + "\\ds1\\pkg\\Script2.vb").IsSelected);
		}
	}
}
