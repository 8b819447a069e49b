/*
 * Runs the new map wizard in a modal dialog for one datastore and map file. A Cancel result calls
 * the wizard's PerformCancel and returns false; any other result runs PerformFinish and returns
 * its value.
 */
using Rational.Test.Ft.Util;
namespace Rational.Test.Ft.VisualStudio.Map
{
    using Rational.Test.Ft.Util;
    using Rational.Test.Ft.Ui.WizardDialog;
    using Rational.Test.Ft.VisualStudio;
    using Rational.Test.Ft.Vp.Impl;
    using Rational.Test.Ft.Cm;
    using EnvDTE;	
 
 
	/// <summary>
	/// Summary description for NewMapAction.
	/// </summary>
    internal class NewMapAction 
	{
		private string datastore;		
		private string mapFile;		
		private EnvDTE.DTE dte;

		/// <summary>
		/// Constructor for NewMapAction.
		/// </summary>
		public NewMapAction(EnvDTE.DTE dte, string datastore, string mapFile) 
		{
			this.datastore=datastore;
			this.mapFile=mapFile;
			this.dte = dte;
		}

        public bool Run()
		{
			// Launch the new map wizard
			NewMapWizard wizard = new NewMapWizard(dte, datastore,this.mapFile);
			WizardDialog wizardDialog = new WizardDialog(wizard);
			// PerformCancel is called here so the wizard's open flag is cleared even though the
			// dialog was dismissed.
			if (wizardDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) 
			{
				wizard.PerformCancel();
				return false;
			}
			return wizard.PerformFinish();
		}
	}
}
