namespace Rational.Test.Ft.VisualStudio.Dp
{
	using System;
	using Eclipse.Hyades.Execution.Runtime.Datapool;
	using Rational.Test.Ft.Ui.WizardDialog;
	using Rational.Test.Ft.Util;
	using Rational.Test.Ft.VisualStudio.Dialogs;

	/// <summary>
	/// <p><b>INTENT:</b>  Provides the WizardDialog for column properties specifications.
	/// The user supplies a column name, type, and location.  The column
	/// is inserted by the <c>InsertColumnPage</c> using the Test Datapool
	/// code.
	/// </p>
	/// </summary>
	///
	/// <seealso cref="InsertColumnAction"/>
	/// <seealso cref="Wizard"/>
	///
	internal class InsertColumnWizard : Wizard
	{
		private InsertColumnPage insertColumnPage;
		private IDatapool datapool = null;
		private string columnName = null;
		private int columnType = -1;
		private int nColumn;
		
		/// <summary>
		/// internal debugger class to trace execution process.
		/// </summary>
		private static FtDebug debug = new FtDebug("Net");

		/// <summary>
		/// Constructor. Allocates a new instance of this object.
		/// </summary>
		///
		/// <param name="datapool">
		/// The datapool to insert the column into.
		/// </param>
		///
		public InsertColumnWizard(IDatapool datapool)
		{
			this.datapool = datapool;
		}


		/// <summary>
		/// Called before the OpenDialog is called to allow addition
		/// of pages to the wizard.
		/// </summary>
		///
		public override void AddPages()
		{
			// The datapool is cast to the edit interface that the page constructor takes; a
			// datapool that lacks it throws InvalidCastException.
			insertColumnPage = new InsertColumnPage(((Eclipse.Hyades.Edit.Datapool.IDatapool)datapool));
			AddPage(insertColumnPage);
		}


		/// <summary>
		/// Called when the user presses the Finish button to look at the
		/// input and see if it is valid.
		/// </summary>
		///
		public override bool PerformFinish()
		{
			// Name, type and location are captured before the insert so the getters report what
			// the user chose.
			columnName = insertColumnPage.GetColumnName();
			columnType = insertColumnPage.GetColumnType();
			nColumn = insertColumnPage.GetLocation();

			UIMessage uiText = new UIMessage();
			// assume success, the exception handler below will catch errors
			rational_ide.GetIDE().SetOperationStarted();
			try
			{
				insertColumnPage.Insert();
			}
			catch (Exception ex)
			{
				rational_ide.GetIDE().SetOperationCompleted();
				// A failure is shown to the user and reported as false instead of propagating out
				// of the wizard.
				uiText.ShowThrowableAsErrorDetail(Message.Fmt("insertoperation.failed"),ex);
				return false;
			}
			rational_ide.GetIDE().SetOperationCompleted();
			return true;
		}


		/// <summary>
		/// Returns the name of the column to insert.
		/// </summary>
		///
		public string GetColumnName()
		{
			return columnName;
		}


		/// <summary>
		/// Returns the number of the type of column to insert
		/// (DP_STRING or DP_INTEGER).
		/// </summary>
		///
		public int GetColumnType()
		{
			return columnType;
		}


		/// <summary>
		/// Returns the number of the location in which to insert the
		/// new column.
		/// </summary>
		///
		public int GetLocation()
		{
			return nColumn;
		}


	} // InsertColumnWizard

}
