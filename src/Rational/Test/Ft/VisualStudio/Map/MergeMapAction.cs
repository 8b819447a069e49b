using System;
using System.Windows.Forms;
using EnvDTE;

using Rational.Test.Ft;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Ui.WizardDialog;
using Rational.Test.Ft.Vhdc;
using Rational.Test.Ft.Util.Win32;

namespace Rational.Test.Ft.VisualStudio.Map
{
	/// <summary>
	/// Action to merge a map and its children where appropriate.
	/// </summary>
	internal class MergeMapAction
	{
		private String datastore = null;

		private String mapFile;

		private EnvDTE.DTE dte;

		/// <summary>
		/// Class constructor.
		/// </summary>
		public MergeMapAction(EnvDTE.DTE dte, String datastore, String mapFile)
		{
			this.datastore = datastore;
			this.mapFile = mapFile;
			this.dte = dte;
		}

		/// <summary>
		/// Entry point for the merge map command
		/// </summary>
		public bool Run()
		{
			MergeMapWizard wizard = new MergeMapWizard(dte, datastore, mapFile);
			Rational.Test.Ft.Ui.WizardDialog.WizardDialog dialog = new Rational.Test.Ft.Ui.WizardDialog.WizardDialog(wizard);

			// Any result other than Cancel, closing included, goes on to finish the wizard.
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
