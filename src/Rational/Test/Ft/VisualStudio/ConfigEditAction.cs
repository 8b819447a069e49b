/*
 * Opens the application configuration editor through the test client, but only once the enabler
 * and object tools are confirmed closed.
 */
using System;
using Rational.Test.Ft.VisualStudio.Dialogs;
using rational_ide = Rational.Test.Ft.VisualStudio.rational_ide;
using Rational.Test.Ft.Services.Ide;

namespace Rational.Test.Ft.VisualStudio
{
	/// <summary>
	/// Edit the application configuration
	/// </summary>
	internal class ConfigEditAction
	{
		public void Run()
		{
			UIMessage message = new UIMessage ();
			// The object tool check runs only when the enabler check succeeds. If either returns
			// false, nothing is opened.
			if (EnablerService.EnsureEnablerClosed (message, 1) &&
				ObjectToolService.EnsureObjectToolClosed (message, 2))
				try
				{
					Application.rational_ft_client client = Application.FtClientManager.GetClient("");
					rational_ide.GetIDE().SetOperationStarted();
					client.EditApplications("", true);
				}
				catch (Exception e)
				{
					rational_ide.GetIDE().SetOperationCompleted();
					message.ShowThrowableAsError (e);
				}
		}
	}
}
