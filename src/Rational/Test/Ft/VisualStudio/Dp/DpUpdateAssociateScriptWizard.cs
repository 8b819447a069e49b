/*
 * Wizard hosting the single DpUpdateAssociateScriptPage, built from the datastore, the datapool
 * file and the old and new variable names. On finish it has the page collect the checked scripts
 * and then rewrite them. The IDE's operation started and completed calls bracket that work.
 */
using System;
using Rational.Console;
using Rational.Test.Ft;
using Rational.Test.Ft.Ui.WizardDialog;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.VisualStudio.Dialogs;

namespace Rational.Test.Ft.VisualStudio.Dp
{
	/// <summary>
	/// Wizard used to select the scripts associated with a datapool and
	/// update their references to a renamed datapool variable.
	/// </summary>
	internal class DpUpdateAssociateScriptWizard : Wizard
	{
		private DpUpdateAssociateScriptPage dpUpdateAssociateScriptPage;

		private string datastore;

		private string datapoolFile;

		private string oldName, newName;

		private EnvDTE.DTE dte;

		/// <summary>
		/// Creates a new instance of DpUpdateAssociateScriptWizard.
		/// </summary>
		public DpUpdateAssociateScriptWizard(EnvDTE.DTE dte, string datastore, string datapoolFile, string oldName, string newName)
		{
			this.datastore = datastore;
			this.datapoolFile = datapoolFile;
			this.oldName = oldName;
			this.newName = newName;
			this.dte = dte;
		}

		public override void AddPages()
		{
			dpUpdateAssociateScriptPage = new DpUpdateAssociateScriptPage(this.datastore, datapoolFile);
			AddPage(dpUpdateAssociateScriptPage);
		}

		public int GetNodes()
		{
			// Valid only after AddPages has created the page.
			return dpUpdateAssociateScriptPage.GetNodes();
		}

		public override bool PerformFinish()
		{
			// Must run before UpdateScript, which reads the script lists this call fills.
			dpUpdateAssociateScriptPage.GetSelectedScriptsToUpdate();
			UIMessage m = new UIMessage();

			rational_ide.GetIDE().SetOperationStarted();
			try
			{
				dpUpdateAssociateScriptPage.UpdateScript(dte, oldName, newName);
			}
			catch (Exception e)
			{
				rational_ide.GetIDE().SetOperationCompleted();
				m.ShowThrowableAsError(e);
				return false;
			}
			rational_ide.GetIDE().SetOperationCompleted();
			return true;
		}

		static FtDebug debug = new FtDebug("Net");

	}
}
