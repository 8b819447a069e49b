/*
 * Starts enabling environments for the application under test through the test client, once the
 * application tool and object tool are confirmed closed.
 */
using System;
using Rational.Test.Ft.VisualStudio.Dialogs;
using rational_ide = Rational.Test.Ft.VisualStudio.rational_ide;
using Rational.Test.Ft.Services.Ide;

namespace Rational.Test.Ft.VisualStudio
{
	/// <summary>
	/// Enable/disable the application under test
	/// </summary>
	internal class EnablerAction
	{
		public void Run()
		{
			UIMessage message = new UIMessage ();
			// The two close checks run in order and stop at the first failure, so the enabler
			// opens only when both return true.
			if (AppToolService.EnsureAppToolClosed (message, 1) &&
				ObjectToolService.EnsureObjectToolClosed (message, 1))
				try
				{
					Application.rational_ft_client client = Application.FtClientManager.GetClient("");
					rational_ide.GetIDE().SetOperationStarted();
					client.EnableEnvironment("", true);
				}
				catch (Exception e)
				{
					rational_ide.GetIDE().SetOperationCompleted();
					message.ShowThrowableAsError (e);
				}
		}
	}
}
