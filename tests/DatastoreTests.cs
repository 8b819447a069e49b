/*
 * Tests RftNet's datastore calls against the IDE that Host builds: create, open, refresh, project
 * properties, references, default map and script templates. xUnit builds a new instance for each
 * test, so each test gets a fresh Host and, from the constructor, a newly created datastore "ds1"
 * whose project is already open. Calls that raise message boxes run inside Dialogs.Answer, which
 * presses the named button and returns the dialog texts for the asserts. Project and Vb read the
 * first solution project and the first VB project's references.
 */
using System;
using System.IO;
using System.Xml;
using EnvDTE;
using Rational.Test.Ft.VisualStudio;
using Xunit;

namespace Tests
{
	public class DatastoreTests
	{
		private readonly Host host = new Host();
		private readonly string datastore;

		public DatastoreTests()
		{
			datastore = Path.Combine(host.Folder, "ds1");
			// With true the datastore is created; the tests pass false to open a folder that
			// already holds one.
			Assert.True(host.Rft.CreateDatastore(datastore, "ds1", true));
		}

		/// <summary>
		/// Returns the first project in the solution, or null when there is none, as after a
		/// refresh drops the datastore.
		/// </summary>
		private Project Project(Host inHost)
		{
			foreach (Project project in inHost.Dte.Api.Solution.Projects)
				return project;
			return null;
		}

		[Fact]
		public void CreateWritesTheDatastoreAndOpensItsProject()
		{
			Assert.True(File.Exists(Path.Combine(datastore, "ds1.rftvs")));
			Assert.True(File.Exists(Path.Combine(datastore, "ds1 - Test Tool.vbproj")));
			Assert.True(File.Exists(Path.Combine(datastore, "resources", "datastore.rftds")));
			// The project the IDE opens is the .rftvs file, not the .vbproj beside it.
			Assert.Equal(Path.Combine(datastore, "ds1.rftvs"), Project(host).FullName);
			Assert.True(rational_ide.GetIDE().HasDatastore(datastore));

			// GetClient makes sure a client exists for the datastore, so closing it must lower the
			// client count by exactly one, e.g. from 3 to 2.
			Rational.Test.Ft.Application.FtClientManager.GetClient(datastore);
			int clients = ((System.Collections.ICollection)Rational.Test.Ft.Application.FtClientManager.GetAllClients()).Count;
			host.Rft.CloseDatastore(datastore);
			Assert.Equal(clients - 1, ((System.Collections.ICollection)Rational.Test.Ft.Application.FtClientManager.GetAllClients()).Count);

			// A second Host opens the same folder with false, which shows the written files are
			// enough to open the datastore again.
			Host other = new Host();
			Assert.True(other.Rft.CreateDatastore(datastore, "ds1", false));
			Assert.Equal("ds1", Project(other).Name);
		}

		[Fact]
		public void ADatastoreIsTheProjectOfItsOwnFolder()
		{
			// "x1" is a prefix of "x10", so the checks below show that setting x1's properties
			// leaves x10's project file alone.
			string x10 = Path.Combine(host.Folder, "x10"), x1 = Path.Combine(host.Folder, "x1");
			Assert.True(host.Rft.CreateDatastore(x10, "x10", true));
			Assert.True(host.Rft.CreateDatastore(x1, "x1", true));
			host.Rft.SetDatastoreProperties(x1, "Suite1");
			Assert.Contains("<RootNamespace>Suite1<", File.ReadAllText(Path.Combine(x1, "x1 - Test Tool.vbproj")));
			Assert.DoesNotContain("Suite1", File.ReadAllText(Path.Combine(x10, "x10 - Test Tool.vbproj")));
			// With its .rftvs gone, a refresh shows a "cannot be found" message and the IDE
			// forgets only x1.
			File.Delete(Path.Combine(x1, "x1.rftvs"));
			string seen = Dialogs.Answer(delegate { host.Rft.RefreshDatastore(x1, 0); }, "OK");
			Assert.Contains("cannot be found", seen);
			Assert.False(rational_ide.GetIDE().HasDatastore(x1));
		}

		[Fact]
		public void OpeningAFolderWithoutADatastoreGivesAnError()
		{
			string folder = Path.Combine(host.Folder, "plain");
			Directory.CreateDirectory(folder);
			// Starts as true so that the assert proves the call itself returned false.
			bool opened = true;
			string seen = Dialogs.Answer(delegate { opened = host.Rft.CreateDatastore(folder, "plain", false); }, "OK");
			Assert.False(opened);
			Assert.Contains("is not a datastore", seen);
		}

		[Fact]
		public void RefreshRemovesADatastoreWhoseProjectFileIsGone()
		{
			File.Delete(Path.Combine(datastore, "ds1.rftvs"));
			string seen = Dialogs.Answer(delegate { host.Rft.RefreshDatastore(datastore, 0); }, "OK");
			Assert.Contains("cannot be found", seen);
			Assert.Null(Project(host));
		}

		[Fact]
		public void ReferencesAreSetAndStaleOnesRemoved()
		{
			string vbproj = Path.Combine(datastore, "ds1 - Test Tool.vbproj");
			// The space in "my ds" becomes an underscore in the root namespace.
			host.Rft.SetDatastoreProperties(datastore, "my ds");
			XmlDocument doc = new XmlDocument();
			doc.Load(vbproj);
			Assert.Equal("my_ds", doc.SelectSingleNode("//RootNamespace").InnerText);
			string reference = doc.SelectSingleNode("//Reference").Attributes["Include"].Value;
			Assert.Equal(host.Rft.GetFtNetReference(), reference);

			VSLangProj.References references = Vb(host);
			references.Add(Path.Combine(host.Folder, "gone1.dll"));
			references.Add(Path.Combine(host.Folder, "gone2.dll"));
			// Two references to missing DLLs are added; after the reset only one reference
			// remains.
			host.Rft.ResetReferences(datastore);
			Assert.Equal(1, Vb(host).Count);
		}

		/// <summary>
		/// Reads the references of the first project in the "VBProjects" collection, or null when
		/// there is none.
		/// </summary>
		private static VSLangProj.References Vb(Host host)
		{
			foreach (Project project in (Projects)host.Dte.Api.GetObject("VBProjects"))
				return ((VSLangProj.VSProject)project.Object).References;
			return null;
		}

		[Fact]
		public void DatastorePropertiesAreStored()
		{
			// The getters and setters below take no datastore argument and are called only after
			// this call names one.
			host.Rft.InitDatastoreProperties(datastore);
			Assert.Equal("RationalTestScript", host.Rft.GetDatastoreBaseClassName());
			host.Rft.SetDatastoreBaseClassName("my.Base");
			Assert.Equal("my.Base", host.Rft.GetDatastoreBaseClassName());
			Assert.Equal("RationalTestScript", host.Rft.GetDefaultDatastoreBaseClassName());
			Assert.Equal("1.0", host.Rft.GetDatastoreVersion());
			Assert.NotEmpty(host.Rft.GetScriptSourceUID(datastore));
		}

		[Fact]
		public void TheDefaultMapIsFoundInEveryForm()
		{
			string map = Path.Combine(datastore, "maps", "a.rftmap");
			Directory.CreateDirectory(Path.GetDirectoryName(map));
			// An empty file is enough; the map only has to exist.
			File.WriteAllText(map, "");
			host.Rft.SetMapDefault(datastore, map);
			Assert.True(host.Rft.IsDefaultMap(datastore, map));

			host.Rft.InitDatastoreProperties(datastore);
			// A name relative to the datastore is given back with a leading backslash and still
			// matches the absolute path.
			host.Rft.SetDatastoreMapName("maps\\a.rftmap");
			Assert.True(host.Rft.IsDefaultMap(datastore, map));
			Assert.Equal("\\maps\\a.rftmap", host.Rft.GetDatastoreMapName());

			host.Rft.ClearMapDefault(datastore);
			Assert.False(host.Rft.IsDefaultMap(datastore, map));
		}

		[Fact]
		public void AStaleDefaultMapIsCleared()
		{
			host.Rft.InitDatastoreProperties(datastore);
			// A map name whose file does not exist falls back to the default name and is not taken
			// as the default map.
			host.Rft.SetDatastoreMapName("gone.rftmap");
			Assert.Equal(host.Rft.GetDefaultDatastoreMapName(), host.Rft.GetDatastoreMapName());
			Assert.False(host.Rft.IsDefaultMap(datastore, datastore + "\\gone.rftmap"));
		}

		[Fact]
		public void TemplatesAreListedEditedAndOpened()
		{
			// Template types are walked with First and then Next: "script", then "helper".
			host.Rft.InitTemplateManager(datastore, "vb");
			Assert.Equal("script", host.Rft.GetFirstTemplateType());
			Assert.Equal("helper", host.Rft.GetNextTemplateType());
			Assert.Contains("Public Class %class%", host.Rft.GetDefaultTemplateText("script"));
			host.Rft.OpenTemplateInEditor("helper");
			// The helper template has not been set, so the editor shows its default text.
			Assert.Equal(host.Rft.GetDefaultTemplateText("helper"), host.Dte.DocumentModel.Active.Text);
			host.Rft.SetTemplateText("script", "Public Class %class%\nEnd Class");
			Assert.Equal("Public Class %class%\nEnd Class", host.Rft.GetTemplateText("script"));
			host.Rft.OpenTemplateInEditor("script");
			// The opened template document is named after its type with ".template" appended.
			Assert.Equal("script.template", host.Dte.Api.ActiveDocument.Name);
		}
	}
}
