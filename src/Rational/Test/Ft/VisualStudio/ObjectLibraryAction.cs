/*
 * Opens the object library editor through the test client, but only when the application tool and
 * enabler tool are confirmed closed. A launch failure resets the IDE operation state and shows the
 * error.
 */
using System;
using Rational.Test.Ft.VisualStudio.Dialogs;
using rational_ide = Rational.Test.Ft.VisualStudio.rational_ide;
using Rational.Test.Ft.Services.Ide;

namespace Rational.Test.Ft.VisualStudio
{
	/// <summary>
	/// Invoke the Object Tool
	/// </summary>
	internal class ObjectLibraryAction
	{
		public void Run()
		{
			UIMessage message = new UIMessage ();
			if (AppToolService.EnsureAppToolClosed (message, 2) &&
				EnablerService.EnsureEnablerClosed (message, 2))
				try
				{
					Application.rational_ft_client client = Application.FtClientManager.GetClient("");
					rational_ide.GetIDE().SetOperationStarted();
					client.editObjectLibrary(true);
				}
				catch (Exception e)
				{
					rational_ide.GetIDE().SetOperationCompleted();
					message.ShowThrowableAsError (e);
				}
		}
	}
}
