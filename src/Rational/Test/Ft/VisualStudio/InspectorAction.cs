/*
 * Starts the test object inspector through the test client, marking the IDE operation as started
 * before the call and as completed after it returns.
 */
using Rational.Test.Ft.Application;

using rational_ide = Rational.Test.Ft.VisualStudio.rational_ide;

namespace Rational.Test.Ft.VisualStudio
{
	/// <summary>
	/// Invoke the Inspector
	/// </summary>
	internal class InspectorAction
	{
		public InspectorAction()
		{ }

		public void Run()
		{
			rational_ide.GetIDE().SetOperationStarted();
			Application.rational_ft_client client = Application.FtClientManager.GetClient("");
			client.RunTestObjectInspectorTool(true);
			rational_ide.GetIDE().SetOperationCompleted();
		}
	}
}
