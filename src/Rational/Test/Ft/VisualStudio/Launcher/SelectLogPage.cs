/*
 * Provides the wizard page where the user names the log folder for a run, either by typing a name
 * or by picking an existing folder. SelectLogPage owns a SelectLogPageControl and fills its list
 * with subfolders of the log store that LogManager reports as holding a log. The control calls
 * back into the page to validate on every text change. Selecting a list item copies its name into
 * the text box, and each text change records that text as the folder name the launcher wizard
 * reads on finish. The dynamic-find checkbox stores its option as soon as it is toggled, whether
 * or not the wizard is finished.
 */
using System;
using System.Drawing;
using System.IO;
using Rational.Test.Ft.Ui.WizardDialog;
using System.Windows.Forms;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Services;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Launcher
{
	/// <summary>
	/// Summary description for SelectLogPage.
	/// </summary>
	internal class SelectLogPage : WizardPage
	{
		private String logstore;
		private String scriptName;
		private SelectLogPageControl pageControl;
		
		public SelectLogPage(String logstore, String scriptName)
		{
			// The control must exist before the text box is seeded, because setting the text fires
			// TextChanged, which validates through this page and records the script name as the
			// default folder name.
			this.pageControl = new SelectLogPageControl(this);
			SetControl(this.pageControl);
			this.logstore = logstore;
			this.scriptName = scriptName;
			//now initialize the value in the log folder name
			pageControl.textBoxLogName.Text = scriptName;			
			LoadListView();
		}
        /// <summary>
        /// Texts are refreshed each time the page becomes visible, and the header image index
        /// depends on whether the IDE is in debug mode.
        /// </summary>
        public override void SetVisible(Boolean visible) 
		{
			if (visible) 
			{
				if (IDEModes.GetInstance().IsDebug())
				{
					SetImage(10);
				}
				else
				{
					SetImage(6);
				}
				String title = Message.Fmt("vs.scriptlauncherwizard.select_log_wiz_title");
				SetTitle(title);
				String desc = Message.Fmt("vs.scriptlauncherwizard.select_log_wiz_desc");
				SetDescription(desc);
                pageControl.labelLogName.Text = Message.Fmt("vs.selectlogpage.label", scriptName);
				pageControl.checkDontShowAgain.Text = Message.Fmt("vs.selectlogpage.checkdontshow",scriptName);

				pageControl.enableDynamicFind.Text = Message.Fmt("vs.selectlogpage.dynamicfind",scriptName);
			}
		}
		
		/**
		 * Load the ListView from the log store.
		 */
		private void LoadListView() {
			// A missing log store leaves the list empty. Only direct subfolders are checked, each
			// through LogManager.HasLog, and each match is listed by its folder name with image 0.
			DirectoryInfo dir = new DirectoryInfo(logstore);
			if (dir.Exists) {
				DirectoryInfo[] logFolders = dir.GetDirectories();
				foreach (DirectoryInfo logFolder in logFolders) {
					if (LogManager.HasLog(logFolder.FullName)) {
						pageControl.listViewLogs.Items.Add(new ListViewItem(logFolder.Name, 0)); 
					}
				}
			}
		}
		public String GetLogFolderName() {
			return pageControl.GetLogFolderName();
		}
		public Boolean GetDontShowAgain() {
			return pageControl.checkDontShowAgain.Checked;
		}
		public override void PerformHelp()
		{
			ide idevs = rational_ide.GetIDE();
			idevs.OpenHelp("SelectLogDB.htm");
		}

		/// <summary>
		/// ValidatePage - This validator will validate the Log Name the user has entered in the text box.
		/// The rules are:
		///   - Names can contain all letters, digits, underscore (_), ampersand (&amp;), number sign (#) and period (.)
		///   - Names can not start or end with a period
		/// </summary>
		public bool ValidatePage()
		{
			//Reset any error/warning/Informational messages
			SetErrorMessage(null);
            
			// The earlier SetErrorMessage(null) makes a now-valid name remove the message left by
			// an earlier invalid one.
			if(!IsValidName(pageControl.textBoxLogName.Text))
			{
				SetErrorMessage(Message.Fmt("vs.selectlogpage.invalidname"));
				return false;
			}
			else
				return true;
		}

		/// <summary>
		/// Surrounding whitespace is trimmed before checking, so "  run1  " is judged as "run1" and
		/// an all-space name becomes empty and fails. For example "run.1" passes, ".run" fails, and
		/// "run 1" fails at the space. Only this check uses the trimmed form; the recorded folder
		/// name is the raw text box value.
		/// </summary>
		private static bool IsValidName(string name)
		{
			name = name.Trim();
			char[] c = name.ToCharArray();
			int len = c.Length;
			if(len == 0)
				return false;
            
			// Test for illegal values
			if(name.StartsWith(".") || name.EndsWith("."))
				return false;

			for(int i = 0; i < len; i++)
			{
				if(((!char.IsLetterOrDigit(c[i])) &&
					c[i].CompareTo('_')!=0 && 
					c[i].CompareTo('&')!=0 && 
					c[i].CompareTo('#')!=0 && 
					c[i].CompareTo('.')!=0))
				{
					return false;
 				}
			}
			return true;
		}
       
		
	}
	/// <summary>
	/// Exposes the log page's widgets as public fields that SelectLogPage fills and reads directly;
	/// logFolderName mirrors the text box and stays empty until the first text change.
	/// </summary>
	internal class SelectLogPageControl : System.Windows.Forms.UserControl
	{
        public System.Windows.Forms.ListView listViewLogs;
		private SelectLogPage page;
		private System.Windows.Forms.ImageList imageListSmall;
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.Label labelLogName;
		public System.Windows.Forms.TextBox textBoxLogName;
		public System.Windows.Forms.CheckBox checkDontShowAgain;
        public System.Windows.Forms.CheckBox enableDynamicFind;
		private String logFolderName = "";
        private static FtDebug debug = new FtDebug("SelectLogPageControl");
				
		public SelectLogPageControl(SelectLogPage page)
		{
			InitializeComponent();
			this.page = page;
		}
        
		/// <summary>
		/// The dynamic-find checkbox is loaded from the stored option before its CheckedChanged
		/// handler is attached, so loading the value does not write it back.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SelectLogPageControl));
            this.listViewLogs = new System.Windows.Forms.ListView();
            this.imageListSmall = new System.Windows.Forms.ImageList(this.components);
            this.textBoxLogName = new System.Windows.Forms.TextBox();
            this.labelLogName = new System.Windows.Forms.Label();
            this.checkDontShowAgain = new System.Windows.Forms.CheckBox();
            this.enableDynamicFind = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // listViewLogs
            // 
            this.listViewLogs.HideSelection = false;
            this.listViewLogs.Location = new System.Drawing.Point(8, 64);
            this.listViewLogs.MultiSelect = false;
            this.listViewLogs.Name = "listViewLogs";
            this.listViewLogs.Size = new System.Drawing.Size(528, 174);
            this.listViewLogs.SmallImageList = this.imageListSmall;
            this.listViewLogs.TabIndex = 3;
            this.listViewLogs.View = System.Windows.Forms.View.List;
            this.listViewLogs.SelectedIndexChanged += new System.EventHandler(this.listViewLogs_SelectedIndexChanged);
            // 
            // imageListSmall
            // 
            this.imageListSmall.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSmall.ImageStream")));
            this.imageListSmall.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // textBoxLogName
            // 
            this.textBoxLogName.Location = new System.Drawing.Point(8, 32);
            this.textBoxLogName.Name = "textBoxLogName";
            this.textBoxLogName.Size = new System.Drawing.Size(528, 20);
            this.textBoxLogName.TabIndex = 2;
            this.textBoxLogName.Text = "";
            this.textBoxLogName.TextChanged += new System.EventHandler(this.textBoxLogName_TextChanged);
            // 
            // labelLogName
            // 
            this.labelLogName.AutoSize = true;
            this.labelLogName.Location = new System.Drawing.Point(8, 8);
            this.labelLogName.Name = "labelLogName";
            this.labelLogName.Size = new System.Drawing.Size(0, 16);
            this.labelLogName.TabIndex = 4;
            // 
            // checkDontShowAgain
            // 
            this.checkDontShowAgain.Location = new System.Drawing.Point(8, 244);
            this.checkDontShowAgain.Name = "checkDontShowAgain";
            this.checkDontShowAgain.Size = new System.Drawing.Size(216, 24);
            this.checkDontShowAgain.TabIndex = 5;
            this.checkDontShowAgain.Text = "checkDontShowAgain";
            // 
            // enableDynamicFind
            // 
			this.enableDynamicFind.Checked = OptionManager.GetBoolean("rt.dynamic_find_enable_option");
            this.enableDynamicFind.Location = new System.Drawing.Point(232, 244);
            this.enableDynamicFind.Name = "enableDynamicFind";
            this.enableDynamicFind.Size = new System.Drawing.Size(264, 20);
            this.enableDynamicFind.TabIndex = 6;
            this.enableDynamicFind.Text = "enableDynamicFind";
            this.enableDynamicFind.CheckedChanged += new System.EventHandler(this.enableDynamicFind_CheckedChanged);
            // 
            // SelectLogPageControl
            // 
            this.Controls.Add(this.checkDontShowAgain);
            this.Controls.Add(this.enableDynamicFind);
            this.Controls.Add(this.labelLogName);
            this.Controls.Add(this.listViewLogs);
            this.Controls.Add(this.textBoxLogName);
            this.Name = "SelectLogPageControl";
            this.Size = new System.Drawing.Size(504, 312);
            this.ResumeLayout(false);

		}

        /// <summary>
        /// Each toggle overrides the option default and stores all merged options immediately, so
        /// the choice persists even if the wizard is later cancelled.
        /// </summary>
        private void enableDynamicFind_CheckedChanged(object sender, System.EventArgs e)
        {
            MergedOption dynamicFindEnableOption = MergedOptions.GetOption("rt.dynamic_find_enable_option");

            if (FtDebug.DEBUG)
            {
                debug.verbose("Dynamic find enable" + enableDynamicFind.Checked);
            }
            if (enableDynamicFind.Checked)
            {
                dynamicFindEnableOption.OverrideDefaultValue(true);
            }
            else
            {
                dynamicFindEnableOption.OverrideDefaultValue(false);
            }
            MergedOptions.Store();
        }

        /// <summary>
        /// With MultiSelect off, at most one item is selected. Clearing the selection empties the
        /// text box, which through TextChanged marks the name invalid.
        /// </summary>
        private void listViewLogs_SelectedIndexChanged(object sender, EventArgs e) 
		{
			ListView.SelectedListViewItemCollection items =  listViewLogs.SelectedItems;
			if ( items.Count > 0 ) 
			{
				ListViewItem item = items[0];
				this.textBoxLogName.Text = item.Text;
			} else {
				this.textBoxLogName.Text = "";
			}
		}
        /// <summary>
        /// Validation runs first, but the text is recorded whether or not it is valid. Focus
        /// returns to the text box after every change, including one made by picking from the list.
        /// </summary>
        private void textBoxLogName_TextChanged(object sender, EventArgs e)
        {
            page.ValidatePage();
            logFolderName = textBoxLogName.Text;
            textBoxLogName.Focus();
        }

		public String GetLogFolderName() 
		{
			return logFolderName;
		}
	}
}
