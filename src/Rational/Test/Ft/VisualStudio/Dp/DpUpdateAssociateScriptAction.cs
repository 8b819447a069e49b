/*
 * Opens the update-association wizard for a datapool with the given old and new names, but only
 * when the wizard reports a nonzero node count. With none, no dialog is shown and Run returns
 * false. Cancel calls PerformCancel and returns false; otherwise PerformFinish decides.
 */
using System.Windows.Forms;

using EnvDTE;

using Rational.Test.Ft.Util;
using Rational.Test.Ft.Ui.WizardDialog;


namespace Rational.Test.Ft.VisualStudio.Dp
{
	internal class DpUpdateAssociateScriptAction
	{
		private string datastore;
		private string datapoolFile;
		private EnvDTE.DTE dte;
		private string oldName;
		private string newName;

		public DpUpdateAssociateScriptAction(EnvDTE.DTE dte, string datastore, string datapoolFile, string oldName, string newName)
		{
			this.datastore = datastore;
			this.datapoolFile = datapoolFile;
			this.dte = dte;
			this.oldName = oldName;
			this.newName = newName;
		}

		public bool Run()
		{
			DpUpdateAssociateScriptWizard wizard = new DpUpdateAssociateScriptWizard(dte, datastore, datapoolFile, oldName, newName);
			Rational.Test.Ft.Ui.WizardDialog.WizardDialog dialog = new Rational.Test.Ft.Ui.WizardDialog.WizardDialog(wizard);
			if (wizard.GetNodes() != 0)
			{
				if (dialog.ShowDialog() == DialogResult.Cancel)
				{
					wizard.PerformCancel();
					return false;
				}
				return wizard.PerformFinish();
			}
			else
			{
				return false;
			}
		}
	}
}
