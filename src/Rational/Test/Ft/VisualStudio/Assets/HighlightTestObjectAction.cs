using System;

using Rational.Test.Ft.Application;
using Rational.Test.Ft.Services.Ide;
using Rational.Test.Ft.VisualStudio.Dialogs;

namespace Rational.Test.Ft.VisualStudio.Assets
{
	/// <summary>
	/// Action that launches "Find in VP Map" from the IDE through Studio.
	/// Uses the object mapped into the directory structure provided by script view.
	/// </summary>
	class HighlightTestObjectAction
	{
		private string datastore;
		private string scriptName;
		private string testObjectName;
		
		public HighlightTestObjectAction(string datastore, string scriptName, string testObjectName)
		{
			this.datastore = datastore;
			this.scriptName = scriptName;
			this.testObjectName = testObjectName;
		}

		/// <summary>
		/// Runs the highlight through the IDE with the stored datastore, script and object name;
		/// errors go to the UI messenger.
		/// </summary>
		public void Run()
		{
			UIMessage messenger = new UIMessage();
			new HighlightService(
				rational_ide.GetIDE(), 
				messenger).Run(this.datastore, scriptName, testObjectName);
		}
	}
}
