/*
 * Tests the datapool grid calls of RftNet, which load a datapool file, change its columns, records
 * and cells, and save them back as the file's column= and row= lines. It also tests the search
 * that replaces literals in an open script with datapool calls. The host is shared by all tests,
 * so each constructor makes a datastore in a new GUID-named folder, with Script1 and an empty
 * people.rftdp. Grid writes the file's text, then calls InitDatapoolAccess and LoadDatapool in
 * that order before any grid call. Script puts lines into Script1 and opens it, so that the search
 * works on the active document.
 */
using System;
using System.IO;
using EnvDTE;
using Rational.Test.Ft.VisualStudio;
using Xunit;

namespace Tests
{
	public class DatapoolEditTests
	{
		// The substitution tool keeps the first host's DTE for the process, as it does in Visual Studio.
		private static readonly Host host = new Host();
		private readonly string datastore;
		private readonly string datapool;

		public DatapoolEditTests()
		{
			// A new folder for each test keeps one test's files out of the next, because the host
			// and its folder are shared.
			datastore = Path.Combine(host.Folder, Guid.NewGuid().ToString("N"));
			host.Rft.CreateDatastore(datastore, "ds1", true);
			Dialogs.Answer(delegate { host.Rft.CreateScript(datastore, Path.Combine(datastore, "Script1.vb"), "vb", true, false); }, "Finish");
			datapool = Path.Combine(datastore, "people.rftdp");
			Assert.True(host.Rft.CreateDatapool(datastore, datapool));
		}

		private RftNet Grid(string text)
		{
			File.WriteAllText(datapool, text);
			host.Rft.InitDatapoolAccess();
			host.Rft.LoadDatapool(datapool);
			return host.Rft;
		}

		[Fact]
		public void TheGridsChangesAreSavedAndReadBackAfterARestart()
		{
			RftNet rft = Grid("");
			rft.InsertColumn("name", "String", -1);
			rft.InsertColumn("age", "Integer", -1);
			rft.InsertRow(0);
			rft.InsertRowColumn(0, "Ann");
			rft.InsertRowColumn(0, "31");
			rft.InsertRow(1);
			// The third argument of SetCellValue and GetCellValue is the column's type code as
			// GetColumnType reports it: 1 for the Integer column age, 0 for the String column.
			rft.SetCellValue(1, 1, 1, 42);
			rft.SetCellValue(1, 0, 0, "Bob");
			rft.SetColumnName(0, "first");
			rft.SetSuggestedClassName(1, "System.Int16");
			rft.SaveData();
			// Unloaded and then read back through a new host, so the asserts see what was saved
			// and not the grid still in memory.
			rft.UnloadDatapool(datapool);

			RftNet again = new Host().Rft;
			again.InitDatapoolAccess();
			again.LoadDatapool(datapool);
			int columns, rows;
			again.GetDatapoolParam(out columns, out rows);
			// Two columns and two records; record 1 holds two cells, since both its age and its
			// name were set.
			Assert.Equal(new[] { 2, 2, 2, 2, 2 }, new[] { columns, rows, again.GetVariableCount(), again.GetRecordCount(), again.GetCellCount(1) });
			// The column renamed to first keeps its type, and with no suggested class set, column
			// 0 gives System.String.
			Assert.Equal(new[] { "first", "Integer", "System.String", "System.Int16" }, new[] { again.GetColumnName(0), again.GetColTypeName(1), again.GetSuggestedClassName(0), again.GetSuggestedClassName(1) });
			Assert.Equal(1, again.GetColumnType(1));
			Assert.Equal(42, again.GetCellValue(1, 1, 1));
			Assert.Equal("Ann", again.GetCellValue(0, 0, 0));
		}

		[Fact]
		public void ColumnsAndRecordsMoveAndGoWithTheirCells()
		{
			RftNet rft = Grid("column=a|String\ncolumn=b|String\nrow=a1\tb1\nrow=a2\tb2\nrow=a3\n");
			// Trace: columns a,b and records (a1,b1),(a2,b2),(a3). Moving column 1 to 0 gives b,a;
			// moving record 2 to 0 gives (,a3),(b1,a1),(b2,a2); removing record 1 leaves
			// (,a3),(b2,a2), so cell (1,0) is b2; removing column 0 leaves a, with a3 and a2.
			rft.MoveVariable(1, 0);
			rft.MoveRecord(2, 0);
			rft.RemoveRecord(1);
			Assert.Equal("b2", rft.GetCellValue(1, 0, 0));
			rft.RemoveVariable(0);
			rft.SaveData();
			Assert.Equal("column=a|String\nrow=a3\nrow=a2\n", File.ReadAllText(datapool));
		}

		[Fact]
		public void CellsFollowTheirColumnsType()
		{
			RftNet rft = Grid("column=flag|String\nrow=true\nrow=False\nrow=\n");
			// Type code 5 is Boolean: the text cells true and False become Boolean values, and the
			// empty cell stays an empty string.
			rft.SetColumnType(0, 5);
			Assert.Equal("Boolean", rft.GetColTypeName(0));
			Assert.Equal(true, rft.GetCellValue(0, 0, 5));
			Assert.Equal("", rft.GetCellValue(2, 0, 5));
			// The Boolean cell is edited as a list: two literals are counted, and the iteration
			// gives True, False and then the empty string.
			Assert.Equal(1, rft.ObjectCellEditor(0, 0));
			string literal;
			Assert.Equal(2, rft.GetFirstEnumLiteral(0, 0, out literal));
			Assert.Equal(new[] { "True", "False", "" }, new[] { literal, rft.GetNextEnumLiteral(), rft.GetNextEnumLiteral() });

			// Changing to type 1 fails because the cells are not numbers, and maybe is not a
			// Boolean; the saved text shows the column still Boolean, with true written as True.
			Assert.ThrowsAny<FormatException>(delegate { rft.SetColumnType(0, 1); });
			Assert.ThrowsAny<FormatException>(delegate { rft.SetCellValue(1, 0, 5, "maybe"); });
			rft.SaveData();
			Assert.Equal("column=flag|Boolean\nrow=True\nrow=False\nrow=\n", File.ReadAllText(datapool));
		}

		[Fact]
		public void AReloadDropsChangesAndSaveAsWritesAnotherFile()
		{
			RftNet rft = Grid("column=a|String\nrow=x\n");
			rft.SetCellValue(0, 0, 0, "changed");
			// ReloadDatapool rereads the file and drops the unsaved change.
			rft.ReloadDatapool(datapool);
			Assert.Equal("x", rft.GetCellValue(0, 0, 0));
			rft.SetCellValue(0, 0, 0, "copied");
			string copy = Path.Combine(datastore, "copy.rftdp");
			// SaveDataAs writes the grid to the copy and leaves the loaded file as it was.
			rft.SaveDataAs(copy);
			Assert.Equal("column=a|String\nrow=copied\n", File.ReadAllText(copy));
			Assert.Equal("column=a|String\nrow=x\n", File.ReadAllText(datapool));

			string name, type;
			// Iterator classes are listed by first and next calls, each giving a display name and
			// a type name; after the second class an empty name ends the list.
			rft.GetFirstIteratorClassName(out name, out type);
			Assert.Equal("Sequential", name);
			rft.GetNextIteratorClassName(out name, out type);
			Assert.Equal("Rational.Test.Ft.Datapool.DatapoolIteratorRandom", type);
			rft.GetNextIteratorClassName(out name, out type);
			Assert.Equal("", name);
		}

		private string Script(string lines)
		{
			string file = Path.Combine(datastore, "Script1.vb");
			// A new script holds this placeholder comment, which the given lines replace; opening
			// the file makes it the active document that the search and the replacement work on.
			File.WriteAllText(file, File.ReadAllText(file).Replace("' Enter the script here.", lines));
			host.Dte.Api.OpenFile(Constants.vsViewKindPrimary, file);
			return file;
		}

		[Fact]
		public void LiteralsAreReplacedByDatapoolReferences()
		{
			string file = Script("Dim s As String = \"abc\"\n            Dim n As Long = 12");
			// The string literal is found with its quotes.
			Assert.Equal("\"abc\"", host.Rft.FindLiteral(true, true, true, false));
			host.Rft.ReplaceLiteral(datapool, "\"abc\"", "text", true);
			// The grid adds a column in between: the next replacement keeps it.
			host.Rft.InitDatapoolAccess();
			host.Rft.LoadDatapool(datapool);
			host.Rft.InsertColumn("extra", "String", -1);
			host.Rft.SaveData();
			host.Rft.UnloadDatapool(datapool);
			// The search goes on past the replaced line to the next literal, 12.
			Assert.Equal("12", host.Rft.FindLiteral(true, true, true, false));
			int line;
			bool changed;
			// GetFindLine gives a 1-based line, so line - 1 indexes the file's lines.
			host.Rft.GetFindLine(out line, out changed);
			Assert.Contains("12", File.ReadAllLines(file)[line - 1]);
			host.Rft.ReplaceLiteral(datapool, "12", "count", true);
			// The replacements are in the editor's buffer, and saving the document writes them to
			// the file.
			host.Dte.Api.ActiveDocument.Save("");
			Assert.Contains("Dim s As String = DpString(\"text\")", File.ReadAllText(file));
			Assert.Contains("Dim n As Long = DpLong(\"count\")", File.ReadAllText(file));
			// count is appended after extra, the column the grid added after text.
			Assert.Contains("column=extra|String\ncolumn=count|String\n", File.ReadAllText(datapool));
		}

		[Fact]
		public void ANumberStartingWithAPointIsFoundWholeAndReplacedWithoutADatapool()
		{
			string file = Script("Dim r As Double = .5");
			Assert.Equal(".5", host.Rft.FindLiteral(false, true, false, false));
			// With a null datapool and false, only the call is written into the script.
			host.Rft.ReplaceLiteral(null, ".5", "ratio", false);
			host.Dte.Api.ActiveDocument.Save("");
			Assert.Contains("Dim r As Double = DpDouble(\"ratio\")", File.ReadAllText(file));
		}

		[Fact]
		public void TheSearchKeepsWithinItsLineAndTheDocument()
		{
			// A one-character string at a line's end, a call at a line's first column, and a
			// comment as the document's last line.
			File.AppendAllText(Path.Combine(datastore, "Script1.vb"), "' the end");
			string file = Script("c = \"a\"\nx(\"abc\")");
			// Each call goes on from the last find: first the one-character string at the end of
			// its line, then the string on the next line.
			Assert.Equal("\"a\"", host.Rft.FindLiteral(true, false, false, false));
			Assert.Equal("\"abc\"", host.Rft.FindLiteral(true, false, false, false));
			((TextSelection)host.Dte.Api.ActiveDocument.Selection).MoveToLineAndOffset(File.ReadAllLines(file).Length, 1, false);
			// From the last line, which is a comment, nothing is left to find and an empty string
			// comes back.
			Assert.Equal("", host.Rft.FindLiteral(true, true, true, false));
		}

		[Fact]
		public void EachKindOfLiteralGetsItsDatapoolCall()
		{
			string file = Script("x(\"a\"c, True, 1.5, .5, 7)");
			Assert.Equal(0, host.Rft.FtAdapterState(datapool));
			// The fourth argument decides whether the literal's value goes into the datapool: 1.5,
			// .5 and 7 go with false, so no value 1.5 and no column w appear, while a and True go
			// into column v as two records.
			host.Rft.ReplaceLiteral(datapool, "1.5", "v", false);
			// Held open until a value is added and saved.
			Assert.Equal(1, host.Rft.FtAdapterState(datapool));
			host.Rft.ReplaceLiteral(datapool, "\"a\"c", "v", true);
			host.Rft.ReplaceLiteral(datapool, "True", "v", true);
			host.Rft.ReplaceLiteral(datapool, ".5", "w", false);
			host.Rft.ReplaceLiteral(datapool, "7", "w", false);
			host.Dte.Api.ActiveDocument.Save("");
			// Each kind of literal gets its own call: the character literal DpChar, True
			// DpBoolean, both decimals DpDouble and the whole number DpLong.
			Assert.Contains("x(DpChar(\"v\"), DpBoolean(\"v\"), DpDouble(\"v\"), DpDouble(\"w\"), DpLong(\"w\"))", File.ReadAllText(file));
			// A second value for a column is a new record, a copy of the last with that value.
			Assert.Equal("column=v|String\nrow=a\nrow=True\n", File.ReadAllText(datapool));
		}
	}
}
