using System;
using EnvDTE;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Util;
using System.Windows.Forms;
using Rational.Test.Ft.VisualStudio.Script;
using WixToMSBuild.VSIP.Project;
using Rational.Test.Ft.VisualStudio.Dialogs;
using Rational.Test.Ft.Services.Ide;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Project 
{
	/// <summary>
	/// Creates a datastore.
	/// </summary>
	internal class NewDatastoreAction
	{
		private Rational.Test.Ft.Util.FtDebug debug = new Rational.Test.Ft.Util.FtDebug("NewDatastoreAction");
		private DTE dte;
		private string datastoreLocation;
		private string datastoreName;

		public NewDatastoreAction(DTE dte, string datastoreLocation, string datastoreName)
		{
			this.dte = dte;
			this.datastoreLocation = datastoreLocation;
			// we always append .rftvs to the name, we need to trim off
			// the extra .rftvs in case we already have one
			if (datastoreName.EndsWith(".rftvs")) {
				// Removes a trailing ".rftvs" once, e.g. "Tests.rftvs" becomes "Tests", because
				// the suffix is added again later.
				this.datastoreName = datastoreName.Substring(0, datastoreName.LastIndexOf(".rftvs"));
			} else {
				this.datastoreName = datastoreName;
			}
		}

		public bool Run()
		{
			UIFeedback uiFeedback = new UIFeedback();
			uiFeedback.BeginTask(Message.Fmt("vs.progress.pleasewait"), -1);
			UIMessage uiMessage = new UIMessage();
			bool result = false;
			try {
				CreateDatastoreService service = new CreateDatastoreService(uiMessage, uiFeedback);
				if (FtDebug.DEBUG) debug.debug("After creating datastoreservice ");

				// Two separate questions we need to ask. Determines and Asks
				// if logged in, if rational project, then will register in TM
				bool registerInTM = false;
				// Registration is offered only when Test Manager is installed, the user is logged
				// in and the datastore can be registered; even then the user must say yes.
				if (Rational.Test.Ft.Services.TestManager.IsTestManagerInstalled() == true) {
					Rational.Test.Ft.Services.TestManager tm = Rational.Test.Ft.Services.TestManager.GetInstance();
					registerInTM = (tm != null && tm.IsLoggedIn() && tm.CanRegisterDatastore());
					if (registerInTM) {
						registerInTM = uiMessage.AskYesNoQuestion(Message.Fmt("vs.newdatastore.associate_current_rational_project"));
					}
				}
				// Always use VS Based logic now. So we can auto-hookup the proj.
				bool useVsHookupLogic = true;
				// Passing true asks for the Visual Studio hookup logic when creating the
				// datastore.
				result = service.register(datastoreLocation, datastoreName, registerInTM, useVsHookupLogic);

			} catch (System.Exception ex) {
				uiMessage.ShowThrowableAsError(ex);
				result = false;
			} finally {
				uiFeedback.Done();
			}
			return result;
		}
	}

	/// <summary>
	/// Opens an existing datastore, Attaches the datastore to the solution.
	/// </summary>
	internal class OpenDatastoreAction
	{

		private Rational.Test.Ft.Util.FtDebug debug = new Rational.Test.Ft.Util.FtDebug("OpenDatastoreAction");
		private DTE dte;
		private string datastoreLocation;
		private string datastoreName;

		public OpenDatastoreAction(DTE dte, string datastoreLocation, string datastoreName)
		{
			this.dte = dte;
			this.datastoreLocation = datastoreLocation;
			this.datastoreName = datastoreName;
		}
		public bool Run()
		{
			UIFeedback uiFeedback = new UIFeedback();
			UIMessage uiMessage = new UIMessage();
			bool registerInTM = false;
			
			// No wait cursor required here. most of the work done by background help.
			try {
				CreateDatastoreService service = new CreateDatastoreService(uiMessage, uiFeedback);
				// Opening never registers with Test Manager and does not use the hookup logic.
				return service.register(datastoreLocation, datastoreName, registerInTM, false);

			} catch (System.Exception ex) {
				uiMessage.ShowThrowableAsError(ex);
				return false;
			} finally {
				uiFeedback.Done();
				if (FtDebug.DEBUG) debug.debug("Finall done with the opendatstore action ");
			}
		}
	}
}
