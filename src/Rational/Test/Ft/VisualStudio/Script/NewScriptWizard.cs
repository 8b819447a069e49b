/*
 * Wizard that collects the assets for a new script and creates it. A static flag, guarded by a
 * lock on this class's Type, marks a wizard as open: the constructor sets it, PerformFinish and
 * PerformCancel clear it, and IsNewScriptWizardOpen reads it. Pages read the datastore, target and
 * createEmpty setting through its getters. PerformFinish turns the target path into a dotted
 * script name, maps the chosen iterator description to a class name, and checks the script out
 * under ClearCase when needed. It then enters record mode unless the script is empty, calls
 * NewScriptService.Create, and opens a large shared map afterwards.
 */
using System;
using System.Resources;
using System.IO;

using Rational.Test.Ft;
using Rational.Test.Ft.Ui.WizardDialog;
using Rational.Test.Ft.Datapool;
using Rational.Test.Ft.Services.Ide;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.VisualStudio.Dialogs;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.VisualStudio.Cm;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.VisualStudio.Project;
using Rational.Test.Ft.Script.Impl;

namespace Rational.Test.Ft.VisualStudio.Script
{
	internal class NewScriptWizard : Wizard
	{
		private SelectNewScriptAssetsPage selectNewScriptAssetsPage;
		private string datastore;
		private string target;
		private string language;
		private bool createEmpty;
		private bool fileOverWritten;
        private static FtDebug debug = new FtDebug("Net");
        static private bool bWizardOpen = false;      // whether a "New Script" wizard is open

		static private bool SetWizardOpenFlag()
		{
			// Type.GetType returns the same Type object on each call, so all three flag methods
			// lock on one object.
			Type type = Type.GetType("Rational.Test.Ft.VisualStudio.Script.NewScriptWizard");
			lock(type)
			{
				if(bWizardOpen)
					return false;
				// The assignment yields true, which tells the caller it now holds the flag.
				return bWizardOpen = true;
			}
		}

		static private void UnsetWizardOpenFlag()
		{
			Type type = Type.GetType("Rational.Test.Ft.VisualStudio.Script.NewScriptWizard");
			lock(type)
			{
				bWizardOpen = false;
			}
		}

		static public bool IsNewScriptWizardOpen()
		{
			Type type = Type.GetType("Rational.Test.Ft.VisualStudio.Script.NewScriptWizard");
			lock(type)
			{
				return bWizardOpen;
			}
		}

		public NewScriptWizard(string datastore, string target, string language, bool createEmpty, bool fileOverWritten)
		{
			this.datastore = datastore;
			this.target = target;
			this.language = language;
			this.createEmpty = createEmpty;
			this.fileOverWritten = fileOverWritten;
			// A false result means the flag was already set; this is only logged, and construction
			// continues.
			if(!SetWizardOpenFlag())
			{
				debug.Verbose("BUGBUG!!! How can the flag not be released by last new script wizard?");
			}
			
		}
		public override void AddPages()
		{
			selectNewScriptAssetsPage = new SelectNewScriptAssetsPage();
			AddPage(selectNewScriptAssetsPage);
		}
		public override bool PerformFinish()
		{
			// The flag is cleared first, so it is released even when creation fails below.
			UnsetWizardOpenFlag();
			UIMessage msgObj = new UIMessage();
			UIFeedback feedbackObj = new UIFeedback();
			try
			{
				String map = selectNewScriptAssetsPage.GetMap();
				String helper = selectNewScriptAssetsPage.GetHelperName();
				String datapool = selectNewScriptAssetsPage.GetDatapool();
				FileInfo targetFile = new FileInfo(target);
				String script = targetFile.FullName.Substring(datastore.Length);
				String iteratorClass = "";
				String iterator = selectNewScriptAssetsPage.GetScriptIterator();
				DatapoolFactory.IteratorClassName[] iteratorClasses = DatapoolFactory.Get().GetIteratorClassNames();
				// Descriptions are compared exactly and case-sensitively; if none matches,
				// iteratorClass stays empty.
				int count = iteratorClasses == null ? 0 : iteratorClasses.Length;
				for(int i =0; i< count; i++)
				{
					if(iteratorClasses[i].GetDescription().CompareTo(iterator) == 0)
					{
						iteratorClass = iteratorClasses[i].GetName();
						break;
					}
				}
				// With datastore "C:\ds" and target "C:\ds\a\Script1.vb": "\a\Script1.vb" becomes
				// "\a\Script1", then ".a.Script1", then "a.Script1".
				script = script.Substring(0, script.Length - targetFile.Extension.Length).Replace("\\", ".").Trim(new char[] {'.'});
				bool lock_required = PreferenceStore.GetPreferenceStore().GetBoolean("Use.Clearcase.Reserve");

				IDEModes modes = IDEModes.GetInstance();
				rational_ide ide = rational_ide.GetIDE();

				FileInfo file = null;
				long mapLength = -1;

				// Only a map of file type 4 is measured; a null or empty map name leaves the
				// length at 0.
				if(FileManager.GetFileType(FileManager.GetFileSuffix(map)) == 4)
				{
					if(map!= null && !map.Equals(""))
					{
						file =  new FileInfo(datastore + Path.DirectorySeparatorChar + map);
					}
					mapLength = file != null ? file.Length : 0;
				}

				// ClearCase Integration
				if ((ClearCase.GetInstance().IsClearCaseInstalled())&& (ClearCase.GetInstance().GetState(targetFile.FullName).IsUnderCM()))
				{
					// A target under ClearCase control is checked out if needed, and the IDE's
					// source control status is then refreshed.
					new CMScriptTransaction(datastore, script).CheckoutIfNecessary("", false, false, true);
		 			new Automation().SourceCodeControlRefreshStatus();
				}

				if(!createEmpty)
				{
					// Record mode is set before Create so that the service records instead of
					// producing an empty script.
					modes.SetToRecord();
				}
				ScriptDefinition def = new NewScriptService(msgObj, feedbackObj, modes, ide).Create(datastore, script, map, datapool, iteratorClass, language, createEmpty, false, lock_required, helper, fileOverWritten);

				if(def != null)
				{
					feedbackObj.Done();
					// Only a measured map longer than 600 bytes is opened after the script is
					// created.
					if(mapLength > 600)
						new OpenMapAfterRecordingService(msgObj).run(datastore, targetFile.FullName, def, mapLength);
					return true;
				}
				// A null definition returns false without calling feedbackObj.Done.
				return false;
			}
			catch(Exception exc)
			{
				// Feedback is closed and the error is shown, so failures reach the caller only as
				// false.
				feedbackObj.Done();
				msgObj.ShowThrowableAsError(exc);
				return false;
			}
		}
		public string GetDatastore()
		{
			return datastore;
		}
		public string GetLanguage()
		{
			return language;
		}
		public bool GetCreateEmpty()
		{
			return createEmpty;
		}
		public string GetTarget()
		{
			return target;
		}
		public override bool PerformCancel()
		{
			// Cancelling releases the open flag before the base wizard handles the cancel.
			UnsetWizardOpenFlag();
			return base.PerformCancel();
		}
		public override void Dispose()
		{
			base.Dispose();
		}
	}
}
