using System;
using System.Windows.Forms;

using Rational.Test.Ft.Services.Ide;
using Rational.Test.Ft.VisualStudio.Cm;
using Rational.Test.Ft.VisualStudio.Dialogs;
using Rational.Test.Ft.Util;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Assets
{
	/// <summary>
	/// Action that removes assets from the parent script and deletes assets
	/// from their owning datastores (and from the parent script, since the settings
	/// for each asset is stored in the parent script).
	/// </summary>
	class DeleteAssetAction
	{
		private ScriptAssets scriptAssets;
		
		private static FtDebug debug = new FtDebug("delete assest");

		/// <summary>
		/// Constructor called from AssetView.
		/// </summary>
		/// <param name="scriptAssets"></param>
		public DeleteAssetAction(ScriptAssets scriptAssets)
		{
			this.scriptAssets = scriptAssets;
		}

		/// <summary>
		/// Must be either an object or a single selected vp.
		/// Must show a confirmation dialog.
		/// </summary>
		public bool Run()
		{
			DeleteAssetActionService service = new DeleteAssetActionService(
				scriptAssets.GetDatastore(),scriptAssets.GetScriptName());
			service.SetTestObjects(scriptAssets.GetSelectedTestObjectNames());
			service.SetVPs(scriptAssets.GetSelectedVPNames());
			service.SetDatapool(scriptAssets.GetSelectedPrivateDatapool());

			UIMessage messenger = new UIMessage();
			bool bConfirmation = messenger.AskYesNoQuestion(Message.Fmt("vs.deleteassetaction.deleteassets"), service.GetAssets());
			if (bConfirmation)
			{
				string sScriptName = service.GetScriptName();
				debug.Verbose("In Delete asset action, scipt name is " + sScriptName);
				// The script must be checked out before its assets change, because asset settings
				// are stored in the script.
				CheckoutOnDemandAction  coAction = new CheckoutOnDemandAction( FileManager.GetScriptFile(scriptAssets.GetDatastore(), sScriptName, "vb"));
				if (coAction.run() == false)
				{
					return false;
				}
				UIFeedback uiFeedback = new UIFeedback();
				try
				{
					service.DeleteAssets(uiFeedback);
					// The view refreshes only after a successful delete.
					scriptAssets.Refresh();
				}
				catch (Exception exception)
				{
					messenger.ShowThrowableAsError(exception);
				}
				finally
				{
					uiFeedback.Done();
				}
			}
			return bConfirmation;
		}
	}
}
