using System.IO;
using Rational.Test.Ft.VisualStudio;
using Xunit;

namespace Tests
{
	public class FileOperationTests
	{
		private readonly Host host = new Host();
		private readonly string datastore;

		public FileOperationTests()
		{
			datastore = Path.Combine(host.Folder, "ds1");
			host.Rft.CreateDatastore(datastore, "ds1", true);
			Dialogs.Answer(delegate { host.Rft.CreateScript(datastore, Path.Combine(datastore, "Script1.vb"), "vb", true, false); }, "Finish");
		}

		[Fact]
		public void AScriptIsDeletedWithItsAssets()
		{
			Assert.Equal(DeleteHow.DELETE_FROM_FILE_SYSTEM, host.Rft.GetDeleteHow(Path.Combine(datastore, "Script1.vb")));
			bool deleted = false;
			Dialogs.Answer(delegate { deleted = host.Rft.DeleteScript(Path.Combine(datastore, "Script1.vb"), DeleteHow.DELETE_FROM_FILE_SYSTEM); });
			Assert.True(deleted);
			Assert.False(File.Exists(Path.Combine(datastore, "Script1.vb")));
			Assert.Empty(Directory.GetFiles(Path.Combine(datastore, "resources"), "Script1*"));
		}

		[Fact]
		public void AFileUnderSourceControlIsAskedAboutAndTakenOutOfIt()
		{
			string file = Path.Combine(datastore, "notes.txt");
			File.WriteAllText(file, "notes");
			File.WriteAllText(Path.Combine(datastore, ".cmstate"), "notes.txt=1||false\n");
			DeleteHow how = DeleteHow.DELETE_FROM_PROJECT;
			string seen = Dialogs.Answer(delegate { how = host.Rft.GetDeleteHow(file); }, "Yes");
			Assert.Contains("notes.txt", seen);
			Assert.Equal(DeleteHow.DELETE_FROM_CM, how);
			bool deleted = false;
			seen = Dialogs.Answer(delegate { deleted = host.Rft.DeleteFile(file, how); });
			Assert.Equal("", seen);
			Assert.True(deleted);
			Assert.False(File.Exists(file));
			Assert.DoesNotContain("notes.txt", File.ReadAllText(Path.Combine(datastore, ".cmstate")));
		}

		[Fact]
		public void AFolderIsDeletedWithItsFiles()
		{
			string folder = Path.Combine(datastore, "data");
			Directory.CreateDirectory(Path.Combine(folder, "inner"));
			File.WriteAllText(Path.Combine(folder, "inner", "a.txt"), "a");
			bool deleted = false;
			Dialogs.Answer(delegate { deleted = host.Rft.DeleteFile(folder, DeleteHow.DELETE_FROM_FILE_SYSTEM); });
			Assert.True(deleted);
			Assert.False(Directory.Exists(folder));
		}

		[Fact]
		public void ADeletedSharedMapIsDroppedFromTheScriptsThatUseIt()
		{
			string map = Path.Combine(datastore, "Shared.rftmap");
			File.WriteAllText(map, "");
			string definition = Path.Combine(datastore, "resources", "Script1.rftdef");
			File.WriteAllText(definition, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(definition), "map=.*", "map=Shared.rftmap"));
			bool deleted = false;
			Dialogs.Answer(delegate { deleted = host.Rft.DeleteFile(map, DeleteHow.DELETE_FROM_FILE_SYSTEM); });
			Assert.True(deleted);
			Assert.False(File.Exists(map));
			Assert.DoesNotContain("Shared.rftmap", File.ReadAllText(definition));
		}

		[Fact]
		public void ARenamedSharedMapIsRenamedInTheScriptsThatUseIt()
		{
			Dialogs.Answer(delegate { host.Rft.CreateScript(datastore, Path.Combine(datastore, "Script2.vb"), "vb", true, false); }, "Finish");
			string map = Path.Combine(datastore, "Shared.rftmap");
			File.WriteAllText(map, "");
			foreach (string name in new[] { "Script1", "Script2" })
			{
				string definition = Path.Combine(datastore, "resources", name + ".rftdef");
				File.WriteAllText(definition, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(definition), "map=.*", "map=Shared.rftmap"));
			}
			bool renamed = false;
			Dialogs.Answer(delegate { renamed = host.Rft.RenameFile(map, Path.Combine(datastore, "Common.rftmap")); });
			Assert.True(renamed);
			Assert.True(File.Exists(Path.Combine(datastore, "Common.rftmap")));
			foreach (string name in new[] { "Script1", "Script2" })
				Assert.Contains("map=Common.rftmap", File.ReadAllText(Path.Combine(datastore, "resources", name + ".rftdef")));
		}

		[Fact]
		public void ARenamedProjectRenamesItsFileAndItsVbProject()
		{
			bool renamed = false;
			Dialogs.Answer(delegate { renamed = host.Rft.RenameProject(Path.Combine(datastore, "ds1.rftvs"), Path.Combine(datastore, "tests.rftvs")); });
			Assert.True(renamed);
			Assert.True(File.Exists(Path.Combine(datastore, "tests.rftvs")));
			Assert.True(File.Exists(Path.Combine(datastore, "tests - Test Tool.vbproj")));
			Assert.False(File.Exists(Path.Combine(datastore, "ds1 - Test Tool.vbproj")));
		}
	}
}
