using System;

namespace Rational.Test.Ft.Datapool.Access
{
	public class DatapoolAccess
	{
		public void InsertColumn(string variableName, string variableType, int columnInx) { throw new System.NotImplementedException(); }
		public static int GetTypeIndex(string dpType) { throw new System.NotImplementedException(); }
		public void LoadDatapool(string datapoolFile) { throw new System.NotImplementedException(); }
		public void UnloadDatapool(string datapoolFile) { throw new System.NotImplementedException(); }
		public void GetDatapoolParam(out int colCount, out int rowCount) { colCount = default(int); rowCount = default(int); throw new System.NotImplementedException(); }
		public string GetColumnName(int columnInx) { throw new System.NotImplementedException(); }
		public void SetColumnName(int columnInx, string sColumnName) { throw new System.NotImplementedException(); }
		public void SetSuggestedClassName(int columnInx, string sColumnName) { throw new System.NotImplementedException(); }
		public int GetVariableCount() { throw new System.NotImplementedException(); }
		public int GetRecordCount() { throw new System.NotImplementedException(); }
		public int GetCellCount(int rowInx) { throw new System.NotImplementedException(); }
		public object GetCellValue(int rowInx, int cellInx, int nTypeInx) { throw new System.NotImplementedException(); }
		public void SetCellValue(int rowInx, int cellInx, int nTypeInx, object cellValue) { throw new System.NotImplementedException(); }
		public string GetColTypeName(int colInx) { throw new System.NotImplementedException(); }
		public int GetColumnType(int colInx) { throw new System.NotImplementedException(); }
		public string GetSuggestedClassName(int colInx) { throw new System.NotImplementedException(); }
		public void SetColumnType(int colInx, int colType) { throw new System.NotImplementedException(); }
		public void MoveVariable(int varInxSrc, int varInxDest) { throw new System.NotImplementedException(); }
		public void RemoveVariable(int varInx) { throw new System.NotImplementedException(); }
		public void MoveRecord(int recInxSrc, int recInxDest) { throw new System.NotImplementedException(); }
		public void RemoveRecord(int rowInx) { throw new System.NotImplementedException(); }
		public void SaveData() { throw new System.NotImplementedException(); }
		public void SaveDataAs(string newDatapoolFile) { throw new System.NotImplementedException(); }
		public int ObjectCellEditor(int rowInx, int cellInx) { throw new System.NotImplementedException(); }
		public int GetFirstEnumLiteral(int rowInx, int cellInx, out string sLiteral) { sLiteral = default(string); throw new System.NotImplementedException(); }
		public string GetNextEnumLiteral() { throw new System.NotImplementedException(); }
		public void GetFirstIteratorClassName(out string iterName, out string iterClass) { iterName = default(string); iterClass = default(string); throw new System.NotImplementedException(); }
		public void GetNextIteratorClassName(out string iterName, out string iterClass) { iterName = default(string); iterClass = default(string); throw new System.NotImplementedException(); }
		public void InsertRowColumn(int nRowInx, string sValue) { throw new System.NotImplementedException(); }
		public void InsertRow(int nRowInx) { throw new System.NotImplementedException(); }
		public int FtAdapterState(string dpName) { throw new System.NotImplementedException(); }
		public void ReloadDatapool(string dpName) { throw new System.NotImplementedException(); }
		public static string GetTypeText(int i) { throw new System.NotImplementedException(); }
	}
}
