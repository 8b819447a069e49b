/*
 * Shows the associate-script wizard for one datapool in a modal dialog with no help button. Cancel
 * calls PerformCancel and returns false; any other result returns whatever PerformFinish returns.
 */
using EnvDTE;
using Rational.Test.Ft.Util;
using System.Windows.Forms;
using Rational.Test.Ft.Ui.WizardDialog;

namespace Rational.Test.Ft.VisualStudio.Dp
{
	internal class DpAssociateScriptAction
	{
		private string datastore;
		private string datapoolFile;
		private EnvDTE.DTE dte;

		public DpAssociateScriptAction(EnvDTE.DTE dte, string datastore, string datapoolFile)
		{
			this.datastore = datastore;
			this.datapoolFile = datapoolFile;
			this.dte = dte;
		}

		public bool Run()
		{
			DpAssociateScriptWizard wizard = new DpAssociateScriptWizard(datastore, datapoolFile);
			Rational.Test.Ft.Ui.WizardDialog.WizardDialog dialog = new Rational.Test.Ft.Ui.WizardDialog.WizardDialog(wizard);
			dialog.HideHelpButton();
			if (dialog.ShowDialog() == DialogResult.Cancel)
			{
				wizard.PerformCancel();
				return false; 
			} 
			else
			{
				return wizard.PerformFinish();
			}		
		}
	}
}
