/*
 * Tests how RftNet deletes, renames and copies scripts, files, folders, shared maps, datapools and
 * the project in a datastore "ds1". The constructor creates the datastore and one script, Script1,
 * whose creation wizard is answered with Finish. Scripts point at shared maps and datapools
 * through keys in their .rftdef under resources; Host.Define writes those keys, and the tests
 * check that a rename or delete updates or drops them. Each call runs inside Dialogs.Answer so
 * that any unexpected dialog is closed and fails the test.
 */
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
			// The wizard's Finish creates Script1.vb along with its resources, including
			// Script1.rftdef and Script1Helper.vb.
			Dialogs.Answer(delegate { host.Rft.CreateScript(datastore, Path.Combine(datastore, "Script1.vb"), "vb", true, false); }, "Finish");
		}

		[Fact]
		public void AScriptIsDeletedWithItsAssets()
		{
			// A script in the datastore is by default deleted from the file system.
			Assert.Equal(DeleteHow.DELETE_FROM_FILE_SYSTEM, host.Rft.GetDeleteHow(Path.Combine(datastore, "Script1.vb")));
			bool deleted = false;
			Dialogs.Answer(delegate { deleted = host.Rft.DeleteScript(Path.Combine(datastore, "Script1.vb"), DeleteHow.DELETE_FROM_FILE_SYSTEM); });
			Assert.True(deleted);
			Assert.False(File.Exists(Path.Combine(datastore, "Script1.vb")));
			// A script's assets are the files under resources whose names start with its name.
			Assert.Empty(Directory.GetFiles(Path.Combine(datastore, "resources"), "Script1*"));
		}

		[Fact]
		public void AFileUnderSourceControlIsAskedAboutAndTakenOutOfIt()
		{
			string file = Path.Combine(datastore, "notes.txt");
			File.WriteAllText(file, "notes");
			// An entry for notes.txt in .cmstate makes the file count as under source control, so
			// GetDeleteHow asks about it.
			File.WriteAllText(Path.Combine(datastore, ".cmstate"), "notes.txt=1||false\n");
			// Starts at another value so the assert shows the result came from the call.
			DeleteHow how = DeleteHow.DELETE_FROM_PROJECT;
			string seen = Dialogs.Answer(delegate { how = host.Rft.GetDeleteHow(file); }, "Yes");
			Assert.Contains("notes.txt", seen);
			Assert.Equal(DeleteHow.DELETE_FROM_CM, how);
			bool deleted = false;
			// Deleting with the answer already given shows no dialog, and the file's entry leaves
			// .cmstate.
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
			// A nested folder with a file in it shows that deletion takes the whole tree.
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
			// Script1's definition now names the shared map, so deleting the map must remove that
			// reference.
			Host.Define(datastore, "Script1", "map", "Shared.rftmap");
			bool deleted = false;
			Dialogs.Answer(delegate { deleted = host.Rft.DeleteFile(map, DeleteHow.DELETE_FROM_FILE_SYSTEM); });
			Assert.True(deleted);
			Assert.False(File.Exists(map));
			Assert.DoesNotContain("Shared.rftmap", File.ReadAllText(definition));
		}

		[Fact]
		public void ARenamedSharedMapIsRenamedInTheScriptsThatUseIt()
		{
			// A second script uses the same map, so the rename must reach both definitions.
			Dialogs.Answer(delegate { host.Rft.CreateScript(datastore, Path.Combine(datastore, "Script2.vb"), "vb", true, false); }, "Finish");
			string map = Path.Combine(datastore, "Shared.rftmap");
			File.WriteAllText(map, "");
			foreach (string name in new[] { "Script1", "Script2" })
				Host.Define(datastore, name, "map", "Shared.rftmap");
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
			// Renaming the .rftvs also renames the .vbproj, whose name is built from the project
			// name.
			Dialogs.Answer(delegate { renamed = host.Rft.RenameProject(Path.Combine(datastore, "ds1.rftvs"), Path.Combine(datastore, "tests.rftvs")); });
			Assert.True(renamed);
			Assert.True(File.Exists(Path.Combine(datastore, "tests.rftvs")));
			Assert.True(File.Exists(Path.Combine(datastore, "tests - Test Tool.vbproj")));
			Assert.False(File.Exists(Path.Combine(datastore, "ds1 - Test Tool.vbproj")));
		}

		[Fact]
		public void ACopiedScriptGetsItsOwnClassHelperAndAssetsAndARenamedOneFollows()
		{
			string copy = Path.Combine(datastore, "Copy1.vb");
			bool done = false;
			// The copy gets its own class name, a helper named after it, its own definition and
			// private map, while the source keeps its class.
			Dialogs.Answer(delegate { done = host.Rft.CopyScript(Path.Combine(datastore, "Script1.vb"), copy); });
			Assert.True(done);
			Assert.Contains("Public Class Copy1", File.ReadAllText(copy));
			Assert.Contains("Inherits Copy1Helper", File.ReadAllText(copy));
			Assert.Contains("Public Class Script1", File.ReadAllText(Path.Combine(datastore, "Script1.vb")));
			Assert.Contains("Copy1Helper", File.ReadAllText(Path.Combine(datastore, "resources", "Copy1Helper.vb")));
			Assert.Contains("Copy1.rftxmap", File.ReadAllText(Path.Combine(datastore, "resources", "Copy1.rftdef")));
			Assert.True(File.Exists(Path.Combine(datastore, "resources", "Copy1.rftxmap")));

			string renamed = Path.Combine(datastore, "Renamed.vb");
			// Renaming the copy moves its script and helper to the new name and leaves no Copy1
			// files under resources.
			Dialogs.Answer(delegate { done = host.Rft.RenameScript(copy, renamed); });
			Assert.True(done);
			Assert.Contains("Public Class Renamed", File.ReadAllText(renamed));
			Assert.Contains("RenamedHelper", File.ReadAllText(Path.Combine(datastore, "resources", "RenamedHelper.vb")));
			Assert.False(File.Exists(copy));
			Assert.Empty(Directory.GetFiles(Path.Combine(datastore, "resources"), "Copy1*"));

			// Into another folder, the script's namespace follows its place as its helper's does.
			string moved = Path.Combine(datastore, "pkg", "Copy3.vb");
			// Copied into the pkg folder, the script and its helper under resources\pkg both get
			// Namespace pkg.
			Dialogs.Answer(delegate { done = host.Rft.CopyScript(Path.Combine(datastore, "Script1.vb"), moved); });
			Assert.Contains("Namespace pkg", File.ReadAllText(moved));
			Assert.Contains("Namespace pkg", File.ReadAllText(Path.Combine(datastore, "resources", "pkg", "Copy3Helper.vb")));

			string notes = Path.Combine(datastore, "notes.txt");
			File.WriteAllText(notes, "notes");
			// A file that is not a script is copied as it is.
			Dialogs.Answer(delegate { done = host.Rft.CopyFile(notes, Path.Combine(datastore, "notes2.txt")); });
			Assert.True(done);
			Assert.Equal("notes", File.ReadAllText(Path.Combine(datastore, "notes2.txt")));

			// A VB file with no script definition is plain VB: only its class follows the copy.
			string util = Path.Combine(datastore, "Util.vb");
			// UtilHelper is left as it is, although it looks like a helper name, because Util has
			// no definition.
			File.WriteAllText(util, "Public Class Util\n\tDim helper As UtilHelper\nEnd Class\n");
			Dialogs.Answer(delegate { done = host.Rft.CopyFile(util, Path.Combine(datastore, "Tools.vb")); });
			Assert.True(done);
			Assert.Equal("Public Class Tools\n\tDim helper As UtilHelper\nEnd Class\n", File.ReadAllText(Path.Combine(datastore, "Tools.vb")));
		}

		[Fact]
		public void ASharedDatapoolIsRenamedAndDeletedInTheScriptsThatUseIt()
		{
			string datapool = Path.Combine(datastore, "people.rftdp");
			// The datapool is created as a file in the datastore before any script refers to it.
			Assert.True(host.Rft.CreateDatapool(datastore, datapool));
			string definition = Path.Combine(datastore, "resources", "Script1.rftdef");
			// Script1 points at the datapool through its dataset key, which the rename and delete
			// below must update and then drop.
			Host.Define(datastore, "Script1", "dataset", "people.rftdp");
			bool done = false;
			Dialogs.Answer(delegate { done = host.Rft.RenameFile(datapool, Path.Combine(datastore, "folks.rftdp")); });
			Assert.True(done);
			Assert.Contains("dataset=folks.rftdp", File.ReadAllText(definition));
			Dialogs.Answer(delegate { done = host.Rft.DeleteFile(Path.Combine(datastore, "folks.rftdp"), DeleteHow.DELETE_FROM_FILE_SYSTEM); });
			Assert.True(done);
			Assert.False(File.Exists(Path.Combine(datastore, "folks.rftdp")));
			Assert.DoesNotContain("folks.rftdp", File.ReadAllText(definition));
		}

		[Fact]
		public void OnlyAnEmptyFolderOrALogIsRenamed()
		{
			string folder = Path.Combine(datastore, "data");
			Directory.CreateDirectory(folder);
			bool renamed = false;
			// An empty folder can be renamed.
			Dialogs.Answer(delegate { renamed = host.Rft.RenameFile(folder, Path.Combine(datastore, "moved")); });
			Assert.True(renamed);
			Assert.True(Directory.Exists(Path.Combine(datastore, "moved")));

			File.WriteAllText(Path.Combine(datastore, "moved", "a.txt"), "a");
			// A folder with a file in it that is not under _logs is refused with a message, and it
			// stays where it was.
			string seen = Dialogs.Answer(delegate { renamed = host.Rft.RenameFile(Path.Combine(datastore, "moved"), Path.Combine(datastore, "other")); }, "OK");
			Assert.Contains("could not be renamed", seen);
			Assert.False(renamed);
			Assert.True(Directory.Exists(Path.Combine(datastore, "moved")));

			// A log folder under _logs is renamed together with its files.
			string log = Path.Combine(datastore, "_logs", "run1");
			Directory.CreateDirectory(log);
			File.WriteAllText(Path.Combine(log, "log.txt"), "passed");
			Dialogs.Answer(delegate { renamed = host.Rft.RenameFile(log, Path.Combine(datastore, "_logs", "run2")); });
			Assert.True(renamed);
			Assert.Equal("passed", File.ReadAllText(Path.Combine(datastore, "_logs", "run2", "log.txt")));
		}
	}
}
