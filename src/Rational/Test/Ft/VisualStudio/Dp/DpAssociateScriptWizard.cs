/*
 * Wizard with a single associate-script page. Finish collects the checked scripts and rejects an
 * empty selection with an error. It then runs the association between the IDE's operation-started
 * and operation-completed notices. Completion is signaled on both the normal and the exception
 * path, and an exception is shown as a write failure with Finish returning false.
 */
using System;
using EnvDTE;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.VisualStudio.Dialogs;
using Rational.Test.Ft.Ui.WizardDialog;

namespace Rational.Test.Ft.VisualStudio.Dp
{
	internal class DpAssociateScriptWizard : Wizard
	{
		private static FtDebug debug = new FtDebug("Net");

		private DpAssociateScriptPage dpAssociateScriptPage;
		private string datastore;
		private string datapoolFile;

		public DpAssociateScriptWizard(string datastore, string datapoolFile)
			: base()
		{
			this.datastore = datastore;
			this.datapoolFile = datapoolFile;
		}

		public override void AddPages()
		{
			dpAssociateScriptPage = new DpAssociateScriptPage(datastore, datapoolFile);
			base.AddPage(dpAssociateScriptPage);
		}

		public override bool PerformFinish()
		{
			// Must run before GetScripts, which only returns what this call collected.
			dpAssociateScriptPage.GetSelectedScriptsToAssoc();
			string[] fileNames = dpAssociateScriptPage.GetScripts();

			// get message resource and error box handle
			UIMessage message = new UIMessage();

			if (fileNames.Length == 0)
			{
                message.ShowError(Message.Fmt("scriptoperation.nothing_to_assoc"));
				return false;
			}

            rational_ide.GetIDE().SetOperationStarted();
			bool result = false;
			try
			{
				// False here means the user declined the in-use warning or a store failed, and the
				// page has already reported it.
				result = dpAssociateScriptPage.Associate();
			}
			catch (Exception cause)
			{
                rational_ide.GetIDE().SetOperationCompleted();
                message.ShowThrowableAsErrorDetail(Message.Fmt("scriptoperation.write_failed"), cause);
				return false;
			}
            rational_ide.GetIDE().SetOperationCompleted();
			return result;
		}
	}
}
