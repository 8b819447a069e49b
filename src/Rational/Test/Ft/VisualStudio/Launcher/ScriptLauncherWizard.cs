/*
 * Collects launch settings for a script through a wizard with up to two pages: a log-folder page
 * when SetChooseLog(true) was called, and a run-arguments page when SetSpecifyArguments(true) was
 * called. The caller sets those flags and then calls Show with the data folder, log folder and
 * script name. Show stores these so they are in place before AddPages builds the pages. When the
 * dialog is not cancelled, PerformFinish copies page results into fields that the caller reads
 * through GetLogName, GetRunArguments, GetRunIteration and IsInteractive. It also saves the "don't
 * show again" choice and writes the ARM enable or disable line.
 */
using System;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Services.Ide;
using Rational.Test.Ft.Ui.WizardDialog;
using Rational.Test.Ft.Util;
using com.ibm.rational.test.lt.arm;
using System.IO;


namespace Rational.Test.Ft.VisualStudio.Launcher
{
	/// <summary>
	/// Summary description for ScriptLauncherWizard.
	/// </summary>
	internal class ScriptLauncherWizard : Wizard, ILogDialog
	{
		private static FtDebug debug = new FtDebug("ScriptLauncherWizard");
		/// <summary>
		/// When true, AddPages adds the log page and PerformFinish reads it; the same flag must
		/// hold for both calls, or PerformFinish would read a page that was never created.
		/// </summary>
		protected System.Boolean chooseLog;
		protected System.Boolean specifyArguments;
		private SelectLogPage selectLogPage;
		private SpecifyRunArgumentsPage specifyPage;
		/// <summary>
		/// These result fields start as empty strings, with interactive set to true. They keep
		/// those values when the matching page is not shown.
		/// </summary>
		protected System.String logFolderName = "";
		private System.String logstore;
		private System.String datastore;
		private System.String scriptName;
		protected System.String runArguments = "";
		protected System.String iterationCount = "";
		protected System.Boolean interactive = true;

		public ScriptLauncherWizard()
		{
		}

		/// <summary>
		/// Pages are added in a fixed order, log page first, so with both flags set the user names
		/// the log before giving arguments; with neither flag set the wizard has no pages.
		/// </summary>
		public override void AddPages() 
		{
			// Add the Select Log page if needed
			if (this.chooseLog)
			{
				this.selectLogPage = new SelectLogPage(logstore, scriptName);
				AddPage(this.selectLogPage);
			}
			// Add the Specify RunArguments page if needed
			if (this.specifyArguments)
			{
				this.specifyPage = new SpecifyRunArgumentsPage(datastore, scriptName);
				AddPage(this.specifyPage);
			}
		}

		/// <summary>
		/// Returns false only when the log page is shown and yields a null folder name. Errors
		/// while writing the ARM file are logged and swallowed, and the method still returns true.
		/// </summary>
		public override Boolean PerformFinish() 
		{
			if (FtDebug.DEBUG)
			{
				debug.Debug("PerformFinish Called");
			}
			// Get results from the SelectLog Page
			if (this.chooseLog)
			{
				logFolderName = selectLogPage.GetLogFolderName();
				// The page control starts its folder name as an empty string and records raw text
				// box text, so an empty name is not null and passes this check.
				if (logFolderName == null)
					return false;

				// The option default is overwritten and all merged options stored only when the
				// checkbox differs from the current default, so an unchanged choice causes no
				// write.
				MergedOption dontShowOption = MergedOptions.GetOption("rt.use_default_log_info");
				// if the User did not want to retain the default, Store it.
				if (!dontShowOption.GetDefaultValue().Equals(this.selectLogPage.GetDontShowAgain()))
				{
				    dontShowOption.OverrideDefaultValue(this.selectLogPage.GetDontShowAgain());
					MergedOptions.Store();
				}
			}
			// Get results from the SpecifyRunArguments Page
			if (specifyArguments)
			{
				// GetArguments also records non-empty arguments in the page's playback preferences
				// as it returns them.
				runArguments = specifyPage.GetArguments();
				iterationCount = specifyPage.GetIterationCount();
				interactive = specifyPage.IsInteractive();
				//write the ARM configuration for the Play action
				StreamWriter armConfigWriter = null;

				try
				{
					// Creating the writer replaces any existing ARM configuration file, so after a
					// successful finish it holds a single enable or disable line.
					armConfigWriter = new StreamWriter(ArmRFTConstants.ARM_CONFIGURE_FILE);

					if (FtDebug.DEBUG)
					{
						debug.Debug("Got access to armConfigWriter");
					}

					if (specifyPage.IsArmEnabled() && (armConfigWriter != null))
					{
						if (FtDebug.DEBUG)
						{
							debug.Debug("Is ArmEnabled: " + specifyPage.IsArmEnabled());
						}
						armConfigWriter.WriteLine(ArmRFTConstants.ARM_CONFIGURE_ENABLE);
					}
					else if (armConfigWriter != null)
					{
						armConfigWriter.WriteLine(ArmRFTConstants.ARM_CONFIGURE_DISABLE);
					}
				}
				catch (UnauthorizedAccessException e)
				{
					if (FtDebug.DEBUG)
					{
						debug.Debug("There has been an UnauthorizedAccessException creating StreamWriter for ARM file : " + e);
					}
				}
				catch (IOException e)
				{
					if (FtDebug.DEBUG)
					{
						debug.Debug("There has been an IOException creating StreamWriter for ARM file : " + e);
					}
				}
				catch (Exception e)
				{
					if (FtDebug.DEBUG)
					{
						debug.Debug("There has been an Exception creating StreamWriter for ARM file : " + e);
					}
				}
				finally 
				{
					// Close flushes the line to disk; a failure here is only logged, so the wizard
					// still finishes.
					if (armConfigWriter != null)
					{
						try {				
							armConfigWriter.Close();
						}
						catch (Exception e)
						{
							if (FtDebug.DEBUG)
							{
								debug.Debug("There has been an Exception closing the armConfigWriter : " + e);
							}
						}
					}
				}
			}
			if (FtDebug.DEBUG)
			{
				debug.Debug("PerformFinish returning");
			}
			return true;
		}

		public String GetLogName() {
			return this.logFolderName;
		}
		public String GetRunArguments() {
			return this.runArguments;
		}
		public Boolean IsInteractive() {
			return this.interactive;
		}
		public String GetRunIteration() {
			return this.iterationCount;
		}
		public void SetChooseLog(Boolean chooseLog) {
			this.chooseLog = chooseLog;
		}
		public void SetSpecifyArguments(Boolean specifyArguments) {
			this.specifyArguments = specifyArguments;
		}

		/// <summary>
		/// Show this wizard
		/// </summary>
		/// <param name="datastore">The folder where the script is stored.</param>
		/// <param name="script">The script that has been selected to run.</param>
		/// <returns>A boolean indicating if the Wizard was completed.</returns>
		public Boolean Show(String datastore, String logstore, String script) 
		{
			this.datastore = datastore;
			this.logstore = logstore;
			this.scriptName = script;
			Rational.Test.Ft.Ui.WizardDialog.WizardDialog wd = new Rational.Test.Ft.Ui.WizardDialog.WizardDialog(this);
			IDEModes.GetInstance().Restore();
			// Cancel runs PerformCancel and returns false without reading any page; any other
			// dialog result goes through PerformFinish, whose result is returned.
			if (wd.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) {
				this.PerformCancel();
				return false;
			}
			
			return this.PerformFinish();
		}
	}
}
