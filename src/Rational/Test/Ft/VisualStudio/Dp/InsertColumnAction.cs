namespace Rational.Test.Ft.VisualStudio.Dp
{
	using System;
	using Rational.Test.Ft.Application;
	using Rational.Test.Ft.Datapool.Access;
	using Rational.Test.Ft.VisualStudio.Dialogs;
	using Rational.Test.Ft.Ui.WizardDialog;
	using Eclipse.Hyades.Execution.Runtime.Datapool;
	using EnvDTE;


	/// <summary>
	/// <p><b>INTENT:</b>  Runs the Insert Column wizard.  The three properties of
	///  the column (name, type, and location) are provided by the <c>
	/// InsertColumnWizard</c>.  If the wizard completes normally, the
	/// column is inserted using the Test Datapool methods.  This applies
	/// to both CSV and DataPool columns.
	/// </p>
	/// </summary>
	///
	/// <seealso cref="InsertColumnWizard"/>
	/// <seealso cref="WizardDialog"/>
	///
	internal class InsertColumnAction
	{
		private IDatapool datapool = null;
		private DTE dte = null;


		/// <summary>
		/// Construcor. Allocates a new InsertColumnAction object.
		/// </summary>
		///
		/// <param name="datapool">
		/// The datapool to insert the column into.
		/// </param>
		///
		public InsertColumnAction(DTE dte, IDatapool datapool)
		{
			this.dte = dte;
			this.datapool = datapool;
		}


		/// <summary>
		/// Runs the Insert Column wizard and inserts the column if the wizard finishes.
		/// </summary>
		///
		/// <returns>
		/// <code>True</code> if method succeeds, else <code>false</code>.
		/// </returns>
		/// <exception cref="System.Exception">
		/// Thrown when system error occurs.
		/// </exception>
		///
		public bool Run()
		{
			// The page is built from this datapool, so its column list reflects the columns
			// present when the wizard opens.
			InsertColumnWizard wizard = new InsertColumnWizard(datapool);
			WizardDialog dialog = new WizardDialog(wizard);
			// Any result other than Cancel is treated as Finish, so only an explicit cancel skips
			// the insert.
			if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
			{
				wizard.PerformCancel();
				return false;
			}
			else
			{
				// The return value is whatever PerformFinish reports, which is false when the
				// insert threw.
				return wizard.PerformFinish();
			}
		}
	}
}
