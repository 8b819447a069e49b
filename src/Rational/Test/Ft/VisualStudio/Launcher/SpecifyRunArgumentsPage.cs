/*
 * Provides the wizard page that collects playback arguments, an iteration count, and the
 * interactive and ARM choices for one script. The page derives the script's source path from the
 * datastore and dotted script name, and uses it as the key for previously used arguments in
 * PlaybackArgsPreferences. Each time the page is shown it reloads the argument history and resets
 * the iteration count. It enables the iteration controls only when the script's dataset file
 * exists in the datastore. Getters forward to SpecifyRunArgumentsPageControl, and GetArguments
 * also saves non-empty arguments.
 */
using System;
using System.Windows.Forms;
using Rational.Test.Ft.Ui.WizardDialog;
using System.IO;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Ui;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Rfc.UiTypes;
using Rational.Test.Ft.Util;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Launcher
{
	/// <summary>
	/// Summary description for SpecifyRunArgumentsPage.
	/// </summary>
	internal  class SpecifyRunArgumentsPage : WizardPage
	{
		private SpecifyRunArgumentsPageControl pageControl;
		private PlaybackArgsPreferences preferences;
		private string datastore;
		private string scriptName;
		private string scriptLoc;

		/// <summary>
		/// These are the iteration choices. Index 0 is "1", which is selected on each showing, and
		/// the second entry is a localized message rather than a number.
		/// </summary>
		private String[] DEFAULT_DP_COUNTS = { "1", Message.Fmt("dpiterationcount.dp_all"), "2", "3", "4", "5", "6", "7", "8", "9", 
											 "10", "20", "30", "40", "50", "60", "70", "80", "90", 
											 "100", "200", "300", "400", "500", "600", "700", "800", "900", 
											 "1000", "2000", "3000", "4000", "5000", "6000", "7000", "8000", "9000", 
											 "10000" };
		
		public SpecifyRunArgumentsPage(string datastore, string scriptName): base()
		{
			this.pageControl = new SpecifyRunArgumentsPageControl();
			this.SetControl(this.pageControl);
			preferences = PlaybackArgsPreferences.GetPlaybackArgsPreferences();
			this.datastore = datastore;
			this.scriptName = scriptName;
			// For example, datastore C:\proj and script pkg.Script1 give C:\proj\pkg\Script1.vb,
			// and this path keys the stored arguments.
			this.scriptLoc = this.datastore + "\\" + scriptName.Replace(".", "\\") + ".vb";
		}
		public override void SetVisible(Boolean visible) 
		{
			if (visible) {
				if (IDEModes.GetInstance().IsDebug())
				{
					SetImage(10);
				}
				else
				{
					SetImage(6);
				}
				String title = Message.Fmt("vs.scriptlauncherwizard.specify_arguments_wiz_title");
				SetTitle(title);
				String desc = Message.Fmt("vs.scriptlauncherwizard.specify_arguments_wiz_desc");
				SetDescription(desc);
				pageControl.labelProgramArgs.Text = Message.Fmt("vs.specifyrunarguments.progargs_label");
				// The last arguments for this script are restored only when an MRU list exists; a
				// null list leaves the combo empty and skips the lookup.
				Object[] Mru = preferences.GetMRU();
				pageControl.comboProgramArgs.Items.Clear();
				if (Mru != null)
				{
					int i;
					for (i = 0; i < Mru.Length; ++i)
					{
						pageControl.comboProgramArgs.Items.Add((String) Mru[i]);
					}
					String existingValue = preferences.GetArgument(scriptLoc);
					if (existingValue != null)
					{
						pageControl.comboProgramArgs.Text = existingValue;
					}
				}

				pageControl.labelIterationCount.Text = Message.Fmt("vs.specifyiterationcount_label");
                pageControl.comboBoxIterationCount.Items.Clear();
                pageControl.comboBoxIterationCount.Items.AddRange(DEFAULT_DP_COUNTS);
				// Selecting index 0 on every showing resets the count to "1", so a count picked
				// earlier is not kept when the page is shown again.
				pageControl.comboBoxIterationCount.SelectedIndex = 0;

				pageControl.chkInteractive.Text = Message.Fmt("vs.specifyrunarguments.interactive_label");
				// The description is chosen from the checkbox state at the moment the page is
				// shown.
				pageControl.chkInteractiveDesc.Text = Message.Fmt(pageControl.chkInteractive.Checked ? "vs.runmode.interactivedesc" : "vs.runmode.non_interactivedesc");
				Boolean dsExist = false;
				// An empty or null dataset name, or a dataset file not found directly in the
				// datastore, leaves dsExist false and disables the iteration label and combo.
				String dsName = ScriptDefinition.Load(this.datastore, this.scriptName).GetDatasetName();
				if (dsName != null && dsName.Length != 0)
				{
					FileInfo dsPath = new FileInfo(this.datastore + "\\" + dsName);
					dsExist = dsPath.Exists;
				}
				pageControl.labelIterationCount.Enabled = dsExist;
				pageControl.comboBoxIterationCount.Enabled = dsExist;
			}
		}

		/// <summary>
		/// Empty arguments are returned but not stored; any other value is added under the script
		/// path and saved at once, so each finish updates the history.
		/// </summary>
		public String GetArguments() 
		{
			String args = pageControl.GetArguments();
			if (args != "")
			{
				preferences.AddEntry(this.scriptLoc, args);
				preferences.Save();
			}
			return args;
		}

		public Boolean IsInteractive() 
		{
			return pageControl.IsInteractive();
		}

		public Boolean IsArmEnabled()
		{
			return pageControl.IsArmEnabled();
		}

		public String GetIterationCount() 
		{
			return pageControl.GetIterationCount();
		}

		public override void PerformHelp()
		{
			ide idevs = rational_ide.GetIDE();
			idevs.OpenHelp("SpecifyPlaybackOptionsDB.htm");
		}
	}
}
