/*
 * Checks that other tools are closed, runs the new-script wizard, and vets a proposed script path
 * before a script is created. Run closes the application, enabler and object tools when recording,
 * then shows a NewScriptWizard in a modal WizardDialog. A cancel is passed to the wizard's
 * PerformCancel, and any other result ends in PerformFinish. VerifyScriptName is a separate static
 * check that strips the language extension, refuses dotted names, verifies the name and each
 * folder segment below the datastore, and refuses a name that matches a sibling folder. Each
 * failure is shown to the user and then thrown, so callers must catch it.
 */
using System;
using System.IO;
using System.Resources;
using System.Windows.Forms;

using Rational.Test.Ft;
using Rational.Test.Ft.Datapool;
using Rational.Test.Ft.Ui.WizardDialog;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Services.Ide;
using Rational.Test.Ft.VisualStudio.Dialogs;
using Rational.Test.Ft.VisualStudio.Project;
using Rational.Test.Ft.VisualStudio.Cm;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Script.Impl;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Script
{
	class NewScriptAction
	{
		private string datastore;
		private string scriptFile;
		private string language;
		private bool createEmpty;
		private bool fileOverWritten;
		private FtDebug debug = new FtDebug("NewScriptAction");
		public NewScriptAction(string datastore, string scriptFile, string language, bool createEmpty, bool fileOverWritten)
		{
			this.datastore = datastore;
			this.scriptFile = scriptFile;
			this.language = language;
			this.createEmpty = createEmpty;
			this.fileOverWritten = fileOverWritten;
		}
		
		public bool Run()
		{
			// Only a recording run needs the other tools closed; an empty script skips this check.
			if(!createEmpty)
			{
				UIMessage msgObj = new UIMessage();
				// The checks stop at the first tool that stays open, and Run returns false without
				// opening the wizard.
				if (!AppToolService.EnsureAppToolClosed(msgObj, 0) || !EnablerService.EnsureEnablerClosed(msgObj, 0) || !ObjectToolService.EnsureObjectToolClosed(msgObj, 0))
				{
					return false;
				}

			}
			if(FtDebug.DEBUG)
			{
				debug.debug("Before calling the new script wizard ");
			}

			NewScriptWizard wizard =  new NewScriptWizard(datastore, scriptFile, language, createEmpty, fileOverWritten);
			WizardDialog dlg = new WizardDialog(wizard);
			// On cancel, PerformCancel lets the wizard release its open flag; any other dialog
			// result goes to PerformFinish, whose result Run returns.
			if(dlg.ShowDialog() == DialogResult.Cancel)
			{
				wizard.PerformCancel();
				return false;
			}
			if(FtDebug.DEBUG)
			{
				debug.debug("About to perform finish on the new script wizard ");
			}
			return wizard.PerformFinish();
		}

		public static void VerifyScriptName(string datastore, string filepath, string lang)
		{
			FileInfo file = new FileInfo(filepath);
			string suffix = file.Extension;
			string name = file.Name;
			// The extension is stripped only when it equals the language, so "Script1.vb" with
			// lang "vb" becomes "Script1"; any other extension keeps its dot and is refused below.
			if(suffix.Equals("." + lang))
                name = name.Substring(0, name.Length - suffix.Length);

			if(name.IndexOf('.') != -1)
			{
                string msg = Message.Fmt("newscriptaction.hasdot");
				new UIMessage().ShowError(msg);
				throw new Exception(msg);
			}
			try
			{
				ScriptDefinition.VerifyScriptName(name, lang);
				int	x = 0;
				// This assumes filepath starts with datastore: datastore "C:\ds" and path
				// "C:\ds\a\b\Script1.vb" give "a\b\Script1.vb", and the loop passes "a", "b", then
				// the last segment "Script1.vb" to VerifyTestFolderName.
				string folders = filepath.Substring(datastore.Length);
				if(folders.StartsWith("\\"))
					folders = folders.Substring(1);
				while(folders.Length > 0)
				{
					x = folders.IndexOf('\\');
					if(x != -1)
					{
						ScriptDefinition.VerifyTestFolderName(folders.Substring(0, x), lang);
						folders = folders.Substring(x + 1);
					}
					else
					{
						ScriptDefinition.VerifyTestFolderName(folders, lang);
						break;
					}
				}
			}
			catch(Exception exc)
			{
				// The error is shown here and then rethrown, so the caller also stops.
				new UIMessage().ShowThrowableAsError(exc);
				throw exc;
			}
			// A folder in the same directory whose name equals the script name is refused.
			if(FolderExists(file, name))
			{
				string msg = Message.Fmt("wsw.newscriptpage.folderexists");
				new UIMessage().ShowError(msg);
				throw new Exception(msg);
			}
		}
		/// <summary>
		/// Compares names exactly and case-sensitively against the subfolders of the file's
		/// directory; a directory that does not exist gives false.
		/// </summary>
		private static bool FolderExists(FileInfo file, string name)
		{
			DirectoryInfo parent = file.Directory;
			if(parent.Exists)
			{
				DirectoryInfo[] children = parent.GetDirectories();
				foreach(DirectoryInfo child in children)
				{
					if(child.Name.Equals(name))
						return true;
				}
			}
			return false;
		}
	}
}
