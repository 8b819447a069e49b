/*
 * Lets the user pick a file to import into a new datapool and set the CSV separator and header
 * options for that import. The user can pick the file from a history combo box, from a Test
 * Manager browse dialog or from a file-system dialog. The constructor fills the combo box from the
 * saved import preferences and widens its dropdown to fit the longest entry. Both browse handlers
 * insert their result at the top and widen the dropdown the same way. ValidatePage runs on every
 * text change: it checks the chosen file, enables the header checkbox only for CSV files without a
 * matching .spc file, and reports completeness to the owning page. GetImportFile, GetSeparator and
 * IsFirstRowHeader hand the results back, and GetImportFile also saves the path to the history.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Rational.Test.Ft.Datapool.Impl;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Project;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Enums;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Dp
{
	/// <summary>
	/// Summary description for DatapoolPageControl.
	/// This creates a new datapool via the NewDatapoolWizard.
	/// It allows the user to specify parameters which control
	/// the import of a pre-existing .csv file into a new .rftdp
	/// or .rftxdp file.
	/// </summary>
	internal class NewDatapoolPageControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageListSmall;
		private System.Windows.Forms.ImageList imageListLarge;
		public System.Windows.Forms.ComboBox comboBoxDatapoolName;
		public System.Windows.Forms.Label labelImportDatapool;
		public System.Windows.Forms.Button buttonBrowseTM;
		public System.Windows.Forms.Button buttonBrowseFS;
		public System.Windows.Forms.Label labelSeparator;
		public System.Windows.Forms.ComboBox comboBoxSeparators;
		public System.Windows.Forms.CheckBox checkBoxHeader;
		public System.Windows.Forms.Label labelExplain;
		public System.Windows.Forms.GroupBox groupBoxCSVformatoptions;

		/// <summary>
		/// Import history: read in the constructor, appended to and saved in GetImportFile.
		/// </summary>
		private DPImportPreferences prefs;
		private string importFile;
		private string browseFile;
		/// <summary>
		/// Holds the separator's display text, not the character itself, until GetSeparator
		/// translates it.
		/// </summary>
		private string separator;
		private TestManager tm;
		/// <summary>
		/// Test Manager browsing is offered only when an instance exists and is logged in.
		/// </summary>
		private bool bTestManager;
		private String[] fileNames;
		private bool bPageComplete;
		private NewDatapoolPage page;
		/// <summary>
		/// Set by KeyPress and cleared by TextChanged, so the caret is moved only for typed edits.
		/// </summary>
		private bool bKeyPress;

		// for initializing the width of the dropdown box
		private int nWidth = 0;
		private Size preferredSize;

		/// <summary>
		/// The space and tab entries are localized display strings that GetSeparator maps back to
		/// real characters; index 0 (",") is the default selection.
		/// </summary>
		private string[] CSV_SEPARATORS = { "," , ";", ":", Rational.Test.Ft.Util.Message.Fmt("vs.csv.separator.space"), Rational.Test.Ft.Util.Message.Fmt("vs.csv.separator.tab") , "*"};

		public NewDatapoolPageControl(NewDatapoolPage page)
		{
			InitializeComponent();
			this.page = page;

			prefs = DPImportPreferences.GetDPImportPreferences();
			fileNames = prefs.GetFileNameArray();
			if(fileNames != null)
			{
				// initialize width of the dropdown box
				Graphics g = comboBoxDatapoolName.CreateGraphics();
				// The blank entry at index 0 lets the user select no file at all.
				comboBoxDatapoolName.Items.Add("");

				for(int i=0; i < fileNames.Length; i++)
				{
					preferredSize = g.MeasureString(fileNames[i], comboBoxDatapoolName.Font).ToSize();
					comboBoxDatapoolName.Items.Add(fileNames[i]);
					// A 2-pixel margin is added; e.g. a path measuring 350 gives nWidth 352, which
					// exceeds the 296-wide box, so the dropdown becomes 352 wide.
					if((preferredSize.Width+2) > nWidth)
					{
						nWidth = preferredSize.Width+2;
					}
				}
				if(nWidth > comboBoxDatapoolName.Width)
				{
					comboBoxDatapoolName.DropDownWidth = nWidth;
				}
				// The Graphics object from CreateGraphics must be released here.
				g.Dispose();
				if(fileNames.Length != 0)
				{
					comboBoxDatapoolName.SelectedText = "";
				}
			}

			tm = TestManager.GetInstance();
			bTestManager = (tm != null && tm.IsLoggedIn());
			if(!bTestManager)
			{
				buttonBrowseTM.Enabled = false;
			}
			importFile = comboBoxDatapoolName.Text;
			
			if(importFile.Length != 0)
			{
				// A file with the same base name and a .spc suffix next to the CSV disables the
				// header option; e.g. dir/users.csv is checked against dir/users.spc.
				if(FileManager.GetFileSuffix(importFile).ToLower().Equals("csv"))
				{
					string csvDir = FileManager.GetDirectory(importFile);
					string csvName = FileManager.StripDirectory(importFile);
					csvName = FileManager.StripFileSuffix(csvName);
					char sep = Path.DirectorySeparatorChar;
					FileInfo file = new FileInfo(csvDir + sep.ToString() + csvName + ".spc");
					if(file.Exists)
					{
						checkBoxHeader.Enabled = false;
					}
					else
					{
						checkBoxHeader.Enabled = true;
					}
				}
				else
				{
					checkBoxHeader.Enabled = false;
				}
			}
			else
			{
				checkBoxHeader.Enabled = false;
			}

			comboBoxSeparators.Items.AddRange(CSV_SEPARATORS);
			// Selecting index 0 raises SelectedIndexChanged, which fills separator before
			// GetSeparator can read it.
			comboBoxSeparators.SelectedIndex = 0;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.imageListLarge = new System.Windows.Forms.ImageList(this.components);
			this.imageListSmall = new System.Windows.Forms.ImageList(this.components);
			this.labelImportDatapool = new System.Windows.Forms.Label();
			this.comboBoxDatapoolName = new System.Windows.Forms.ComboBox();
			this.buttonBrowseTM = new System.Windows.Forms.Button();
			this.buttonBrowseFS = new System.Windows.Forms.Button();
			this.labelSeparator = new System.Windows.Forms.Label();
			this.comboBoxSeparators = new System.Windows.Forms.ComboBox();
			this.checkBoxHeader = new System.Windows.Forms.CheckBox();
			this.labelExplain = new System.Windows.Forms.Label();
			this.groupBoxCSVformatoptions = new System.Windows.Forms.GroupBox();
			this.SuspendLayout();
			// 
			// imageListLarge
			// 
			this.imageListLarge.ImageSize = new System.Drawing.Size(32, 32);
			this.imageListLarge.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imageListSmall
			// 
			this.imageListSmall.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListSmall.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// labelImportDatapool
			// 
			this.labelImportDatapool.AutoSize = true;
			this.labelImportDatapool.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelImportDatapool.Location = new System.Drawing.Point(8, 0);
			this.labelImportDatapool.Name = "labelImportDatapool";
			this.labelImportDatapool.Size = new System.Drawing.Size(0, 17);
			this.labelImportDatapool.TabIndex = 0;
			// 
			// comboBoxDatapoolName
			// 
			this.comboBoxDatapoolName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.comboBoxDatapoolName.Location = new System.Drawing.Point(8, 24);
			this.comboBoxDatapoolName.Name = "comboBoxDatapoolName";
			this.comboBoxDatapoolName.Size = new System.Drawing.Size(296, 21);
			this.comboBoxDatapoolName.TabIndex = 1;
			this.comboBoxDatapoolName.KeyPress += new KeyPressEventHandler(comboBoxDatapoolName_KeyPress);
			this.comboBoxDatapoolName.TextChanged += new System.EventHandler(this.comboBoxDatapoolName_TextChanged);
			this.comboBoxDatapoolName.LostFocus += new EventHandler(comboBoxDatapoolName_LostFocus);
			// 
			// buttonBrowseTM
			// 
			this.buttonBrowseTM.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonBrowseTM.Location = new System.Drawing.Point(312, 24);
			this.buttonBrowseTM.Name = "buttonBrowseTM";
			this.buttonBrowseTM.Size = new System.Drawing.Size(120, 24);
			this.buttonBrowseTM.TabIndex = 2;
			this.buttonBrowseTM.Click += new System.EventHandler(this.buttonBrowseTM_Click);
			// 
			// buttonBrowseFS
			// 
			this.buttonBrowseFS.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonBrowseFS.Location = new System.Drawing.Point(440, 24);
			this.buttonBrowseFS.Name = "buttonBrowseFS";
			this.buttonBrowseFS.Size = new System.Drawing.Size(80, 24);
			this.buttonBrowseFS.TabIndex = 3;
			this.buttonBrowseFS.Click += new System.EventHandler(this.buttonBrowseFS_Click);
			// 
			// labelSeparator
			// 
			this.labelSeparator.AutoSize = true;
			this.labelSeparator.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSeparator.Location = new System.Drawing.Point(16, 72);
			this.labelSeparator.Name = "labelSeparator";
			this.labelSeparator.Size = new System.Drawing.Size(76, 17);
			this.labelSeparator.TabIndex = 4;
			this.labelSeparator.Text = "labelSeparator";
			// 
			// comboBoxSeparators
			// 
			this.comboBoxSeparators.Location = new System.Drawing.Point(24, 96);
			this.comboBoxSeparators.Name = "comboBoxSeparators";
			this.comboBoxSeparators.Size = new System.Drawing.Size(56, 21);
			this.comboBoxSeparators.TabIndex = 5;
			this.comboBoxSeparators.SelectedIndexChanged += new EventHandler(this.comboBoxSeparators_SelectedIndexChanged);
			// 
			// checkBoxHeader
			// 
			this.checkBoxHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.checkBoxHeader.Location = new System.Drawing.Point(16, 144);
			this.checkBoxHeader.Name = "checkBoxHeader";
			this.checkBoxHeader.Size = new System.Drawing.Size(248, 24);
			this.checkBoxHeader.TabIndex = 6;
			// 
			// labelExplain
			// 
			this.labelExplain.AutoSize = true;
			this.labelExplain.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelExplain.Location = new System.Drawing.Point(16, 176);
			this.labelExplain.Name = "labelExplain";
			this.labelExplain.Size = new System.Drawing.Size(63, 17);
			this.labelExplain.TabIndex = 7;
			this.labelExplain.Text = "labelExplain";
			// 
			// groupBoxCSVformatoptions
			// 
			this.groupBoxCSVformatoptions.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBoxCSVformatoptions.Location = new System.Drawing.Point(8, 48);
			this.groupBoxCSVformatoptions.Name = "groupBoxCSVformatoptions";
			this.groupBoxCSVformatoptions.Size = new System.Drawing.Size(504, 168);
			this.groupBoxCSVformatoptions.TabIndex = 8;
			this.groupBoxCSVformatoptions.TabStop = false;
			this.groupBoxCSVformatoptions.Text = "groupBoxCSVformatoptions";
			// 
			// NewDatapoolPageControl
			// 
			this.Controls.Add(this.labelExplain);
			this.Controls.Add(this.labelImportDatapool);
			this.Controls.Add(this.comboBoxDatapoolName);
			this.Controls.Add(this.buttonBrowseTM);
			this.Controls.Add(this.buttonBrowseFS);
			this.Controls.Add(this.labelSeparator);
			this.Controls.Add(this.comboBoxSeparators);
			this.Controls.Add(this.checkBoxHeader);
			this.Controls.Add(this.groupBoxCSVformatoptions);
			this.Name = "NewDatapoolPageControl";
			this.Size = new System.Drawing.Size(536, 288);
			this.ResumeLayout(false);
		}
		#endregion


		private void buttonBrowseTM_Click(object sender, System.EventArgs e)
		{
			SelectTMDatapoolDialog tmDialog = new SelectTMDatapoolDialog();
			browseFile = tmDialog.AskForDatafileName(tm);
			// An empty result means nothing was chosen, so the list is left unchanged.
			if(browseFile.Length != 0)
			{
				// add the csv file from the dialog to the combobox
				comboBoxDatapoolName.BeginUpdate();
				// Inserting at 0 and selecting it changes the combo box text, which also raises
				// TextChanged.
				comboBoxDatapoolName.Items.Insert(0, browseFile);
				comboBoxDatapoolName.EndUpdate();
				comboBoxDatapoolName.SelectedIndex = 0;

				// save new dropdown width
				Graphics g = comboBoxDatapoolName.CreateGraphics();
				preferredSize = g.MeasureString(browseFile, comboBoxDatapoolName.Font).ToSize();
				if((preferredSize.Width+2) > nWidth)
				{
					nWidth = preferredSize.Width+2;
				}
				if(nWidth > comboBoxDatapoolName.Width)
				{
					comboBoxDatapoolName.DropDownWidth = nWidth;
				}
				g.Dispose();
			}
			// Runs even when the dialog is cancelled, so the page state matches the current text.
			ValidatePage();
		}

		private void buttonBrowseFS_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog fileDialog = new OpenFileDialog();
			fileDialog.Filter = "csv files (*.csv)|*.csv|rftdp files (*.rftdp)|*.rftdp|rftxdp files (*.rftxdp)|*.rftxdp";
			// FilterIndex is 1-based, so the CSV filter is the default.
			fileDialog.FilterIndex = 1;
			if(fileDialog.ShowDialog() == DialogResult.OK)
			{
				comboBoxDatapoolName.BeginUpdate();
				comboBoxDatapoolName.Items.Insert(0, fileDialog.FileName);
				comboBoxDatapoolName.EndUpdate();
				comboBoxDatapoolName.SelectedIndex = 0;

				// save new dropdown width
				Graphics g = comboBoxDatapoolName.CreateGraphics();
				preferredSize = g.MeasureString(fileDialog.FileName, comboBoxDatapoolName.Font).ToSize();
				if((preferredSize.Width+2) > nWidth)
				{
					nWidth = preferredSize.Width+2;
				}
				if(nWidth > comboBoxDatapoolName.Width)
				{
					comboBoxDatapoolName.DropDownWidth = nWidth;
				}
				g.Dispose();
			}
			fileDialog.Dispose();
			ValidatePage();
		}

		private void comboBoxSeparators_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			separator = comboBoxSeparators.Text;
		}

		/// <summary>
		/// Sets bPageComplete and the page's message. Empty text skips the file checks and still
		/// counts as complete.
		/// </summary>
		private void ValidatePage()
		{
			importFile = comboBoxDatapoolName.Text;
			if(importFile.Length != 0)
			{
				FileInfo file = new FileInfo(importFile);
				if(!file.Exists)
				{
					page.SetErrorMessage(Message.Fmt("wsw.datapoolpreferencespage.noexists"));
					bPageComplete = false;
					return;
				}

				string importSuffix = FileManager.GetFileSuffix(importFile);
				// Case-insensitive check: the suffix must be csv or one of the two datapool
				// suffixes that FileManager reports.
				if(string.Compare(importSuffix, "csv", true) != 0 &&
					   string.Compare(importSuffix, FileManager.GetFileSuffix(FileType.DATAPOOL), true) != 0 &&
					   string.Compare(importSuffix, FileManager.GetFileSuffix(FileType.DATAPOOLTM), true) != 0 
						)
				{
					page.SetErrorMessage(Message.Fmt("wsw.datapoolpreferencespage.wrongtype"));
					bPageComplete = false;
					return;
				}
			}		
			else
			{
				checkBoxHeader.Enabled = false;
			}
			// Re-evaluated on each validation, because the chosen file or its .spc sibling may
			// have changed.
			if(FileManager.GetFileSuffix(importFile).ToLower().Equals("csv"))
			{
				string csvDir = FileManager.GetDirectory(importFile);
				string csvName = FileManager.StripDirectory(importFile);
				csvName = FileManager.StripFileSuffix(csvName);
				char sep = Path.DirectorySeparatorChar;
				FileInfo file = new FileInfo(csvDir + sep.ToString() + csvName + ".spc");
				if(file.Exists)
				{
					checkBoxHeader.Enabled = false;
				}
				else
				{
					checkBoxHeader.Enabled = true;
				}
			}
			else
			{
				checkBoxHeader.Enabled = false;
			}

			// On success the page's description is set in place of any error message.
			page.SetDescription(Message.Fmt("vs.newdatapoolpage.desc"));
			bPageComplete = true;
		}

		/// <summary>
		/// A non-empty path is added to the history and saved, so it is offered in the combo box
		/// next time; an empty path is returned without being stored.
		/// </summary>
		public string GetImportFile()
		{
			if(importFile.Equals(""))
			{
			}
			else
			{
				prefs.Add(importFile);
				prefs.Save();
			}
			
			return importFile;
		}

		public string GetSeparator()
		{
			// Maps the localized space and tab labels to " " and "\t" and overwrites the field
			// with the result; other entries pass through unchanged.
			if(separator.Equals(Message.Fmt("vs.csv.separator.space")))
			{
				separator = " ";
			}
			else if(separator.Equals(Message.Fmt("vs.csv.separator.tab")))
			{
				separator = "\t";
			}
			return separator;
		}

		public bool IsFirstRowHeader()
		{
			// When the checkbox is disabled, for example because a .spc file exists, any leftover
			// checked state is ignored.
			if(!checkBoxHeader.Enabled)
				return false;

			return checkBoxHeader.Checked;
		}

		public bool IsSecondRowType()
		{
			return false;
		}

		public bool IsPageComplete()
		{
			// Revalidates with the current text rather than relying on the last result.
			ValidatePage();
			return bPageComplete;
		}

		private void comboBoxDatapoolName_LostFocus(object sender, EventArgs e)
		{
			// Keeps importFile in step with text that was typed without a later validation.
			importFile = comboBoxDatapoolName.Text;
		}

		private void comboBoxDatapoolName_TextChanged(object sender, System.EventArgs e)
		{
			ValidatePage();
			// Reports the new completeness to the page on every edit.
			page.SetPageComplete(bPageComplete);
			comboBoxDatapoolName.Focus();
			if(bKeyPress)
			{
				string sText = comboBoxDatapoolName.Text;
				// Moves the caret to the end after typed text, since the Focus call above may
				// change the selection.
				comboBoxDatapoolName.SelectionStart = sText.Length;
				bKeyPress = false;
			}
		}

		private void comboBoxDatapoolName_KeyPress(object sender, KeyPressEventArgs e)
		{
			bKeyPress = true;
		}

	}
}
