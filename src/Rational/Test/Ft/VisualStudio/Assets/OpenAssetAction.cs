using System;

using Rational.Test.Ft.Application;
using Rational.Test.Ft.VisualStudio.Dialogs;

namespace Rational.Test.Ft.VisualStudio.Assets
{
	/// <summary>
	/// Action that opens a window for an action in Studio.
	/// </summary>
	class OpenAssetAction
	{
		private string datastore;
		private string filename;
		private string mapId; // might be null
		private string script; // can be null
		
		public OpenAssetAction(string datastore, string filename, string mapId, string script)
		{
			this.datastore = datastore;
			this.filename = filename;
			this.mapId = mapId;
			this.script = script;
		}

		public void Run()
		{
			// The operation is marked started before the edit, so that windows opened by EditFile
			// are not closed; it is marked completed here only on failure.
			lock (this)
			{
				// Prevent Rational.Test.Ft.VisualStudio.Events.WindowEventManager from 
				// closing the windows that are about to be opened
				rational_ide.GetIDE().SetOperationStarted();
				EditFileDelegate();			
			}
		}

		private void EditFileDelegate()
		{
			rational_ft_client client = FtClientManager.GetClient(datastore, false);
			try
			{
				client.EditFile(filename, mapId, script);
			}
			catch (Exception e)
			{
				rational_ide.GetIDE().SetOperationCompleted();
				UIMessage messenger = new UIMessage();
				messenger.ShowThrowableAsError(e);
			}
		}
	}
}
