using System.Runtime.InteropServices;
namespace Rational.Test.Ft.VisualStudio
{
	/// <summary>
	/// Interface for datapool editor commands.
	/// </summary>
	[Guid("8B4FD4DA-7522-4f93-897A-6DB01DDE307A")]
	public interface IRftDatapool
	{
		/// <summary>
		/// Init datapool access to datapool open a new session.
		/// </summary>
		void InitDatapoolAccess();
		/// <summary>
		/// Open the datapool file.
		/// </summary>
		/// <param name="datapoolFile"> </param>
		void LoadDatapool(string datapoolFile);
		/// <summary>
		/// Close the datapool file.
		/// </summary>
		/// <param name="datapoolFile"> </param>
		void UnloadDatapool(string datapoolFile);
		/// <summary>
		/// Query datapool parameters: number of columns and variables.
		/// </summary>
		/// <param name="ColCount"> </param>
		/// <param name="RowCount"> </param>
		void GetDatapoolParam(out int ColCount, out int RowCount);
		/// <summary>
		/// Populate parameters with information regarding a column.
		/// </summary>
		/// <param name="ColumnInx"> </param>
		/// <returns></returns>
		string GetColumnName(int ColumnInx);
		/// <summary>
		/// Sets the name for a column.
		/// </summary>
		/// <param name="ColumnInx"> </param>
		/// <param name="sColumnName"> </param>
		void SetColumnName(int ColumnInx, string sColumnName);
		/// <summary>
		/// Sets the suggested class name for a column.
		/// </summary>
		/// <param name="ColumnInx"> </param>
		/// <param name="sTypeName"> </param>
		void SetSuggestedClassName(int ColumnInx, string sTypeName);
		/// <summary>
		/// Returns the number of variables.
		/// </summary>
		/// <returns></returns>
		int GetVariableCount();
		/// <summary>
		/// Returns the number of data rows in datapool.
		/// </summary>
		/// <returns></returns>
		int GetRecordCount();
		/// <summary>
		/// Populate parameters with information regarding cell at given position in datapool file.
		/// </summary>
		/// <param name="RowInx"> </param>
		/// <returns></returns>
		int GetCellCount(int RowInx);
		/// <summary>
		/// Returns the value of a cell.
		/// </summary>
		/// <param name="RowInx"> </param>
		/// <param name="CellInx"> </param>
		/// <param name="nTypeInx"></param>
		/// <returns></returns>
		object GetCellValue(int RowInx, int CellInx, int nTypeInx);
		/// <summary>
		/// Pass data through to set a value of a cell.
		/// </summary>
		/// <param name="RowInx"> an index to the record the cell is in</param>
		/// <param name="CellInx"> the index of the cell</param>
		/// <param name="nTypeInx"> an encoded value of a column type (that contains the cell)</param>
		/// <param name="cellValue"> the object that holds the value to be saved</param>
		void SetCellValue(int RowInx, int CellInx, int nTypeInx, object cellValue);
		/// <summary>
		/// Returns the type name of the column at the given index.
		/// </summary>
		string GetColTypeName(int ColInx);
		/// <summary>
		/// Get column type.
		/// </summary>
		/// <param name="ColInx">index of the column of interest</param>
		/// <returns></returns>
		int GetColumnType(int ColInx);
		/// <summary>
		/// Get suggested class type of a column.
		/// </summary>
		/// <param name="ColInx">index of the column of interest</param>
		/// <returns></returns>
		string GetSuggestedClassName(int ColInx);
		/// <summary>
		/// Sets the column type, will convert existing cell data.
		/// </summary>
		void SetColumnType(int ColInx, int colType);
		/// <summary>
		/// Moves a column including all cells of that column to a new position.
		/// </summary>
		/// <param name="VarInxSrc"></param>
		/// <param name="VarInxDest"></param>
		void MoveVariable(int VarInxSrc,int VarInxDest);
        /// <summary>
        /// Removes a column/variable and it's data from the datapool file.
        /// </summary>
        /// <param name="VarInx"></param>
        void RemoveVariable(int VarInx);
        /// <summary>
        /// Moves a record including all cells it contains.
        /// </summary>
        /// <param name="RedInxSrc"></param>
        /// <param name="RecInxDest"></param>
        void MoveRecord(int RedInxSrc,int RecInxDest);
        /// <summary>
        /// Removes a record and all its data from the datapool file.
        /// </summary>
        /// <param name="RowInx"></param>
        void RemoveRecord(int RowInx);
        /// <summary>
        /// Saves the loaded datapool back to the file it was loaded from.
        /// </summary>
        void SaveData();
        /// <summary>
        /// Save data with given datapool file name.
        /// </summary>
        /// <param name="newDatapoolFile"></param>
        void SaveDataAs(string newDatapoolFile);
        /// <summary>
        /// Opens the editor for an object-valued cell at the given row and cell.
        /// </summary>
        int ObjectCellEditor(int RowInx, int CellInx);
        /// <summary>
        /// Starts the enumeration of enum literals for the cell; GetNextEnumLiteral continues it.
        /// </summary>
        int GetFirstEnumLiteral(int RowInx, int CellInx, out string sLiteral);
        /// <summary>
        /// Returns the next literal after GetFirstEnumLiteral.
        /// </summary>
        string GetNextEnumLiteral();
        /// <summary>
        /// Starts the enumeration of iterator names and classes; GetNextIteratorClassName continues
        /// it.
        /// </summary>
        void GetFirstIteratorClassName(out string iterName, out string iterClass);
        /// <summary>
        /// Returns the next iterator name and class after GetFirstIteratorClassName.
        /// </summary>
        void GetNextIteratorClassName(out string iterName, out string iterClass);
        /// <summary>
        /// Inserts a new variable of the given type at the given column index.
        /// </summary>
        void InsertColumn(string variableName, string variableType, int columnInx);
        /// <summary>
        /// Inserts a value into the given row at a new column.
        /// </summary>
        void InsertRowColumn(int RowInx, string sValue);
        /// <summary>
        /// Inserts an empty record at the given row index.
        /// </summary>
        void InsertRow(int RowInx);
        /// <summary>
        /// Returns the runining status of adapter responsible for given datapool file.
        /// </summary>
        /// <param name="dpName">Name of the datapool file.</param>
        /// <returns>0 if data pool is closed, 1 if data pool is opened.</returns>
        int FtAdapterState(string dpName);
        /// <summary>
        /// Refreshes data pool content.
        /// </summary>
        /// <param name="dpName">Name of the datapool file.</param>
        void ReloadDatapool(string dpName);
    }
}
