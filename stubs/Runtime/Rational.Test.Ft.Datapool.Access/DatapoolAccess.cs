using System;
using System.Globalization;

namespace Rational.Test.Ft.Datapool.Access
{
	/// <summary>
	/// The datapool grid's access to one datapool file: it reads the file on load, changes it in
	/// memory and writes it on save. A column's type is one of the type texts; its cells are kept
	/// as text and read and written as values of that type.
	/// </summary>
	public class DatapoolAccess
	{
		private static readonly string[] typeTexts = { "String", "Integer", "Long", "Double", "Float", "Boolean", "Char" };
		private static readonly Type[] types = { typeof(string), typeof(int), typeof(long), typeof(double), typeof(float), typeof(bool), typeof(char) };

		private EditDatapool datapool;
		private string[] literals = new string[0];
		private int literal;
		private int iterator;

		/// <summary>
		/// The text of a type, or "" past the last type.
		/// </summary>
		public static string GetTypeText(int i) { return i < typeTexts.Length ? typeTexts[i] : ""; }
		public static int GetTypeIndex(string dpType) { return Array.IndexOf(typeTexts, dpType); }

		public void LoadDatapool(string datapoolFile) { datapool = EditDatapool.Read(datapoolFile); }
		public void UnloadDatapool(string datapoolFile) { datapool = null; }

		/// <summary>
		/// Reads the file again, dropping the changes that were not saved.
		/// </summary>
		public void ReloadDatapool(string dpName) { LoadDatapool(dpName); }

		/// <summary>
		/// 1 while the runtime holds the datapool open (loaded in its cache), else 0.
		/// </summary>
		public int FtAdapterState(string dpName) { return DatapoolFactory.Get().IsDatapoolInCache(dpName) ? 1 : 0; }

		public void GetDatapoolParam(out int colCount, out int rowCount)
		{
			colCount = GetVariableCount();
			rowCount = GetRecordCount();
		}

		public int GetVariableCount() { return datapool.Variables.Count; }
		public int GetRecordCount() { return datapool.Records.Count; }
		public int GetCellCount(int rowInx) { return datapool.Record(rowInx).GetCellCount(); }
		public string GetColumnName(int columnInx) { return datapool.Variable(columnInx).GetName(); }
		public void SetColumnName(int columnInx, string sColumnName) { datapool.Variable(columnInx).SetName(sColumnName); }
		public string GetColTypeName(int colInx) { return datapool.Variable(colInx).Type; }
		public int GetColumnType(int colInx) { return GetTypeIndex(GetColTypeName(colInx)); }

		/// <summary>
		/// The class that the column's cell editor suggests: the one set, or else its type's.
		/// </summary>
		public string GetSuggestedClassName(int colInx)
		{
			EditVariable variable = datapool.Variable(colInx);
			return variable.Suggested ?? types[Math.Max(0, GetTypeIndex(variable.Type))].FullName;
		}

		public void SetSuggestedClassName(int columnInx, string sColumnName) { datapool.Variable(columnInx).Suggested = sColumnName; }

		/// <summary>
		/// Gives the column another type; each of its cells is converted first, and a cell that
		/// is not a value of the new type leaves the column as it was.
		/// </summary>
		public void SetColumnType(int colInx, int colType)
		{
			string[] converted = new string[GetRecordCount()];
			for (int row = 0; row < converted.Length; row++)
				if (colInx < GetCellCount(row))
					converted[row] = Text(Value((string)datapool.Record(row).GetCell(colInx).GetCellValue(), colType));
			for (int row = 0; row < converted.Length; row++)
				if (converted[row] != null)
					datapool.Record(row).GetCell(colInx).SetCellValue(converted[row]);
			datapool.Variable(colInx).Type = typeTexts[colType];
		}

		/// <summary>
		/// The cell as a value of a type; an empty cell is "".
		/// </summary>
		public object GetCellValue(int rowInx, int cellInx, int nTypeInx)
		{
			return Value((string)datapool.Record(rowInx).GetCell(cellInx).GetCellValue(), nTypeInx);
		}

		public void SetCellValue(int rowInx, int cellInx, int nTypeInx, object cellValue)
		{
			datapool.Record(rowInx).GetCell(cellInx).SetCellValue(Text(Value(Text(cellValue), nTypeInx)));
		}

		public void InsertColumn(string variableName, string variableType, int columnInx)
		{
			datapool.InsertVariable(new EditVariable(variableName, variableType, null), columnInx < 0 ? datapool.Variables.Count : columnInx);
		}

		/// <summary>
		/// Adds the value to the row as its next cell.
		/// </summary>
		public void InsertRowColumn(int nRowInx, string sValue) { datapool.Record(nRowInx).Cells.Add(sValue ?? ""); }
		public void InsertRow(int nRowInx) { datapool.Records.Insert(nRowInx, new EditRecord(null)); }

		public void MoveVariable(int varInxSrc, int varInxDest)
		{
			object variable = datapool.Variables[varInxSrc];
			foreach (EditRecord record in datapool.Records)
			{
				record.GetCell(Math.Max(varInxSrc, varInxDest));
				object cell = record.Cells[varInxSrc];
				record.Cells.RemoveAt(varInxSrc);
				record.Cells.Insert(varInxDest, cell);
			}
			datapool.Variables.RemoveAt(varInxSrc);
			datapool.Variables.Insert(varInxDest, variable);
		}

		public void RemoveVariable(int varInx)
		{
			datapool.Variables.RemoveAt(varInx);
			foreach (EditRecord record in datapool.Records)
				if (varInx < record.Cells.Count)
					record.Cells.RemoveAt(varInx);
		}

		public void MoveRecord(int recInxSrc, int recInxDest)
		{
			object record = datapool.Records[recInxSrc];
			datapool.Records.RemoveAt(recInxSrc);
			datapool.Records.Insert(recInxDest, record);
		}

		public void RemoveRecord(int rowInx) { datapool.Records.RemoveAt(rowInx); }
		public void SaveData() { datapool.Write(datapool.File); }

		/// <summary>
		/// Writes the datapool to another file, which it is then loaded from.
		/// </summary>
		public void SaveDataAs(string newDatapoolFile)
		{
			datapool.File = newDatapoolFile;
			SaveData();
		}

		/// <summary>
		/// How the cell is edited: 1, from a list of literals (a Boolean), else 0, as text.
		/// </summary>
		public int ObjectCellEditor(int rowInx, int cellInx)
		{
			return types[Math.Max(0, GetColumnType(cellInx))] == typeof(bool) ? 1 : 0;
		}

		/// <summary>
		/// The number of literals that the cell may take, and the first; GetNextEnumLiteral gives
		/// the next, and "" after the last.
		/// </summary>
		public int GetFirstEnumLiteral(int rowInx, int cellInx, out string sLiteral)
		{
			literals = ObjectCellEditor(rowInx, cellInx) == 1 ? new string[] { Boolean.TrueString, Boolean.FalseString } : new string[0];
			literal = 0;
			sLiteral = GetNextEnumLiteral();
			return literals.Length;
		}

		public string GetNextEnumLiteral() { return literal < literals.Length ? literals[literal++] : ""; }

		/// <summary>
		/// The iterators' names and classes, one a call; "" after the last.
		/// </summary>
		public void GetFirstIteratorClassName(out string iterName, out string iterClass)
		{
			iterator = 0;
			GetNextIteratorClassName(out iterName, out iterClass);
		}

		public void GetNextIteratorClassName(out string iterName, out string iterClass)
		{
			DatapoolFactory.IteratorClassName[] names = DatapoolFactory.Get().GetIteratorClassNames();
			bool more = iterator < names.Length;
			iterName = more ? names[iterator].GetDescription() : "";
			iterClass = more ? names[iterator++].GetName() : "";
		}

		private static object Value(string text, int typeIndex)
		{
			return text == null || text.Length == 0 ? (object)"" : Convert.ChangeType(text, types[typeIndex], CultureInfo.InvariantCulture);
		}

		private static string Text(object value)
		{
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}
}
