using System;
using System.Collections;
using Eclipse.Hyades.Edit.Datapool;

namespace Rational.Test.Ft.Datapool
{
	/// <summary>
	/// A datapool in memory, read from and written to its DatapoolFile: its variables (columns)
	/// and one equivalence class, the records of the file. A record may hold fewer cells than
	/// there are variables; a cell past its end is added, empty, when it is asked for.
	/// </summary>
	internal class EditDatapool : IDatapool
	{
		public readonly ArrayList Variables = new ArrayList();
		public readonly ArrayList Classes = new ArrayList();
		public string File;

		public static EditDatapool Read(string file)
		{
			EditDatapool datapool = new EditDatapool();
			datapool.File = file;
			DatapoolFile data = System.IO.File.Exists(file) ? DatapoolFile.Read(file) : new DatapoolFile();
			for (int i = 0; i < data.Names.Count; i++)
				datapool.Variables.Add(new EditVariable((string)data.Names[i], (string)data.Types[i], (string)data.Suggested[i]));
			if (data.Rows.Count > 0)
			{
				EditEquivalenceClass records = new EditEquivalenceClass();
				foreach (string[] cells in data.Rows)
					records.AppendRecord(records.ConstructRecord(cells));
				datapool.Classes.Add(records);
			}
			return datapool;
		}

		public void Write(string file)
		{
			DatapoolFile data = new DatapoolFile();
			foreach (EditVariable variable in Variables)
			{
				data.Names.Add(variable.GetName());
				data.Types.Add(variable.Type);
				data.Suggested.Add(variable.Suggested);
			}
			foreach (EditEquivalenceClass records in Classes)
				foreach (EditRecord record in records.Records)
				{
					string[] cells = new string[record.Cells.Count];
					for (int i = 0; i < cells.Length; i++)
						cells[i] = Convert.ToString(record.Cells[i], System.Globalization.CultureInfo.InvariantCulture);
					data.Rows.Add(cells);
				}
			data.Write(file);
		}

		/// <summary>
		/// The records of the default class, which is added when there is none.
		/// </summary>
		public ArrayList Records
		{
			get
			{
				if (Classes.Count == 0)
					AppendEquivalenceClass(ConstructEquivalenceClass());
				return ((EditEquivalenceClass)Classes[GetDefaultEquivalenceClassIndex()]).Records;
			}
		}

		public EditRecord Record(int index) { return (EditRecord)Records[index]; }
		public EditVariable Variable(int index) { return (EditVariable)Variables[index]; }

		public int GetVariableCount() { return Variables.Count; }
		public Eclipse.Hyades.Execution.Runtime.Datapool.IDatapoolVariable GetVariable(int index) { return Variable(index); }

		public int GetVariableIndex(string name)
		{
			for (int i = 0; i < Variables.Count; i++)
				if (Variable(i).GetName() == name)
					return i;
			return -1;
		}

		public IDatapoolVariable ConstructVariable() { return new EditVariable("", "String", null); }

		/// <summary>
		/// Inserts the variable and, in each record that reaches that far, an empty cell.
		/// </summary>
		public void InsertVariable(IDatapoolVariable column, int nColumn)
		{
			Variables.Insert(nColumn, column);
			foreach (EditEquivalenceClass records in Classes)
				foreach (EditRecord record in records.Records)
					if (record.Cells.Count >= nColumn)
						record.Cells.Insert(nColumn, "");
		}

		public void AppendVariable(IDatapoolVariable column) { InsertVariable(column, Variables.Count); }
		public int GetEquivalenceClassCount() { return Classes.Count; }
		public object ConstructEquivalenceClass() { return new EditEquivalenceClass(); }
		public void AppendEquivalenceClass(object constructEquivalenceClass) { Classes.Add(constructEquivalenceClass); }
		public int GetDefaultEquivalenceClassIndex() { return Classes.Count > 0 ? 0 : -1; }
		public object GetEquivalenceClass(int ic) { return Classes[ic]; }
	}

	internal class EditVariable : IDatapoolVariable
	{
		private string name;
		public string Type;
		public string Suggested;

		public EditVariable(string name, string type, string suggested)
		{
			this.name = name;
			Type = type;
			Suggested = suggested;
		}

		public string GetName() { return name; }
		public void SetName(string name) { this.name = name; }
	}

	internal class EditEquivalenceClass : IDatapoolEquivalenceClass
	{
		public readonly ArrayList Records = new ArrayList();

		public int GetRecordCount() { return Records.Count; }
		public IDatapoolRecord ConstructRecord(object[] cells) { return new EditRecord(cells); }
		public void AppendRecord(IDatapoolRecord rec) { Records.Add(rec); }
		public object GetRecord(int i) { return Records[i]; }
	}

	internal class EditRecord : IDatapoolRecord
	{
		public readonly ArrayList Cells;

		public EditRecord(object[] cells)
		{
			Cells = cells == null ? new ArrayList() : new ArrayList(cells);
		}

		public IDatapoolCell GetCell(int iDefValueColumn)
		{
			while (Cells.Count <= iDefValueColumn)
				Cells.Add("");
			return new EditCell(Cells, iDefValueColumn);
		}

		public int GetCellCount() { return Cells.Count; }
	}

	internal class EditCell : IDatapoolCell
	{
		private readonly ArrayList cells;
		private readonly int index;

		public EditCell(ArrayList cells, int index)
		{
			this.cells = cells;
			this.index = index;
		}

		public void SetCellValue(string text) { cells[index] = text; }
		public object GetCellValue() { return cells[index]; }
	}
}
