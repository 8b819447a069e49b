/*
 * Shows the export datapool wizard and runs its finish step once the dialog reports that Finish
 * was chosen.
 */
using EnvDTE;
using Rational.Test.Ft.Ui.WizardDialog;
using Rational.Test.Ft.VisualStudio.Dp;

namespace Rational.Test.Ft.VisualStudio.Dp
{
	internal class ExportDatapoolAction
	{
		private string datastore;

		private string datapoolFile;

		private DTE dte;

		public ExportDatapoolAction(EnvDTE.DTE dte, string datastore, string datapoolFile)
		{
			this.datastore = datastore;
			this.datapoolFile = datapoolFile;
			this.dte = dte;
		}


		public bool Run()
		{
			bool flag = true;
			ExportDatapoolWizard exportDatapoolWizard = new ExportDatapoolWizard(datastore, datapoolFile);
			WizardDialog dialog = new WizardDialog(exportDatapoolWizard);
			// The dialog is shown again until it is either cancelled, which cancels the wizard and
			// returns false, or reports a finish; the result of PerformFinish is then returned.
			while (flag)
			{
				if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
				{
					exportDatapoolWizard.PerformCancel();
					return false;
				}
				if (dialog.GetFinish())
					break;
			}
			return exportDatapoolWizard.PerformFinish();
		}
	}
}
