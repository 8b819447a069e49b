/*
 * Turns the script open in the editor into a data-driven one. It records the caret line and the
 * script's dotted name relative to the project folder, then saves and closes the document. It has
 * InsertIntoService insert the data-driven command at that line, then reopens the file on a worker
 * thread and puts the caret back there. Run sets the fields startLine and file before that thread
 * starts, so OpenDelegate reads them afterwards.
 */
using System;
using System.IO;

using EnvDTE;

using Rational.Test.Ft.Util;
using Rational.Test.Ft.Services.Ide;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.VisualStudio.Dialogs;

namespace Rational.Test.Ft.VisualStudio.Dp
{
	internal class DatapoolDriverAction
	{
		private EnvDTE.DTE dte;
		private int startLine;
		private System.IO.FileInfo file;

		public DatapoolDriverAction(EnvDTE.DTE dte)
		{
			this.dte = dte;
		}

		public void Run()
		{
			Document doc = dte.ActiveDocument;
			TextDocument td = (TextDocument)doc.Object("TextDocument");
			if (td == null) return;
			
			// Captured before the document is closed, because OpenDelegate needs it to move the
			// caret back to the same line.
			startLine = td.Selection.TopPoint.Line;
			
			//------------------------------------
			// get many variables
			//------------------------------------
			file = new System.IO.FileInfo(doc.FullName);
			string datastore = dte.ActiveDocument.ProjectItem.ContainingProject.FileName;
			datastore = new FileInfo(datastore).Directory.FullName;
			// Example: project folder C:\p and file C:\p\tests\Login.cs give "\tests\Login.cs",
			// which the next line turns into "tests.Login".
			string scriptName = file.FullName.Substring(datastore.Length);
			scriptName = scriptName.Substring(0, scriptName.Length - file.Extension.Length).Replace("\\",".").Trim(new char[] {'.'});

			//----------------------------------
			// close this document
			//----------------------------------
			doc.Close(vsSaveChanges.vsSaveChangesYes);

			//----------------------------------
			// create a datadrive script
			//----------------------------------
			IDEModes ideModes = IDEModes.GetInstance();
			UIFeedback feedback = new UIFeedback();
			try
			{
				InsertIntoService insertIntoService = new InsertIntoService(feedback, ideModes);
				ScriptDefinition scriptDef = ScriptDefinition.Load(datastore, scriptName);
				insertIntoService.InsertDataDrivenCommand(scriptDef, datastore, scriptName, startLine);
				// The reopen runs on a separate thread; the caret moves only in the reopened script,
				// and a failed open is shown.
				System.Threading.Thread thd = new System.Threading.Thread(new System.Threading.ThreadStart(OpenDelegate));
				thd.Start();
				// Done is called right after the thread starts, without waiting for the reopen to
				// finish.
				feedback.Done();
			}
			catch (Exception ex)
			{
				feedback.Done();
				new UIMessage().ShowThrowableAsError(ex);
			}
		}

		private void OpenDelegate() 
		{
			try 
			{                
				dte.OpenFile(EnvDTE.Constants.vsViewKindPrimary, file.FullName).Visible = true;
				((TextDocument)dte.ActiveDocument.Object("TextDocument")).Selection.GotoLine( startLine, false /* extend selection */ );
			}
			catch (Exception ex)
			{
				new UIMessage().ShowThrowableAsError(ex);
			}
		}
	}
}
