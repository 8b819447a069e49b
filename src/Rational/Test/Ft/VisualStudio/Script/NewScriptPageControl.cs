/*
 * Windows Forms control that holds the script name and location boxes and a folder browse button
 * for NewScriptPage. Every text change in either box calls the page's ValidatePage and then
 * returns focus to that box. A folder picked in the browser is written into the location box,
 * which triggers the same validation. The page reads both values through GetLocation and
 * GetScriptName.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Rational.Test.Ft.VisualStudio.Dialogs;

using Rational.Test.Ft.Util;
using Rational.Test.Ft.Datapool;

namespace Rational.Test.Ft.VisualStudio.Script
{
	public class NewScriptPageControl : System.Windows.Forms.UserControl
	{
		public System.Windows.Forms.Button buttonBrowse;
		public System.Windows.Forms.Label scriptNameLabel;
		public System.Windows.Forms.Label scriptLocationLabel;
		public System.Windows.Forms.TextBox scriptNameField;
		public System.Windows.Forms.TextBox scriptLocationField;

		/// <summary>
		/// The owning page, which receives the validation calls from both text boxes.
		/// </summary>
		private NewScriptPage page;
		private string selectedFolder;
		private string browseDialogTitle;
		private string browseDialogMessage;
		private System.ComponentModel.Container components = null;
		public NewScriptPageControl(NewScriptPage page)
		{
			InitializeComponent();
			this.page = page;
		}

		/// <summary>
		/// The page calls this when it is shown; the browse dialog uses these strings as its title
		/// and message.
		/// </summary>
		public void SetParams(string browseDialogTitle, string	browseDialogMessage)
		{
			this.browseDialogTitle = browseDialogTitle;
			this.browseDialogMessage = browseDialogMessage;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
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
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.scriptLocationField = new System.Windows.Forms.TextBox();
			this.scriptNameField = new System.Windows.Forms.TextBox();
			this.scriptNameLabel = new System.Windows.Forms.Label();
			this.scriptLocationLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.buttonBrowse.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonBrowse.Location = new System.Drawing.Point(424, 46);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(88, 24);
			this.buttonBrowse.TabIndex = 6;
			this.buttonBrowse.Text = "buttonBrowse";
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// scriptLocationField
			// 
			this.scriptLocationField.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.scriptLocationField.Location = new System.Drawing.Point(136, 48);
			this.scriptLocationField.Name = "scriptLocationField";
			this.scriptLocationField.Size = new System.Drawing.Size(264, 21);
			this.scriptLocationField.TabIndex = 5;
			this.scriptLocationField.Text = "";
			this.scriptLocationField.TextChanged += new System.EventHandler(this.scriptLocationField_TextChanged);
			// 
			// scriptNameField
			// 
			this.scriptNameField.Location = new System.Drawing.Point(136, 16);
			this.scriptNameField.Name = "scriptNameField";
			this.scriptNameField.Size = new System.Drawing.Size(264, 21);
			this.scriptNameField.TabIndex = 7;
			this.scriptNameField.Text = "";
			this.scriptNameField.TextChanged += new System.EventHandler(this.scriptNameField_TextChanged);
			// 
			// scriptNameLabel
			// 
			this.scriptNameLabel.AutoSize = true;
			this.scriptNameLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.scriptNameLabel.Location = new System.Drawing.Point(8, 18);
			this.scriptNameLabel.Name = "scriptNameLabel";
			this.scriptNameLabel.Size = new System.Drawing.Size(87, 17);
			this.scriptNameLabel.TabIndex = 8;
			this.scriptNameLabel.Text = "scriptNameLabel";
			// 
			// scriptLocationLabel
			// 
			this.scriptLocationLabel.AutoSize = true;
			this.scriptLocationLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.scriptLocationLabel.Location = new System.Drawing.Point(8, 50);
			this.scriptLocationLabel.Name = "scriptLocationLabel";
			this.scriptLocationLabel.Size = new System.Drawing.Size(99, 17);
			this.scriptLocationLabel.TabIndex = 9;
			this.scriptLocationLabel.Text = "scriptLocationLabel";
			// 
			// NewScriptPageControl
			// 
			this.Controls.Add(this.scriptLocationLabel);
			this.Controls.Add(this.scriptNameLabel);
			this.Controls.Add(this.scriptNameField);
			this.Controls.Add(this.buttonBrowse);
			this.Controls.Add(this.scriptLocationField);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.Name = "NewScriptPageControl";
			this.Size = new System.Drawing.Size(520, 256);
			this.ResumeLayout(false);

		}
		#endregion
		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			FolderBrowser folderBrowser = new FolderBrowser(this.Handle, selectedFolder, browseDialogTitle,  browseDialogMessage);
			string selectedFile = folderBrowser.OpenDialog();
			// A null result means the dialog was dismissed, and the location is left unchanged.
			if(selectedFile != null)
				scriptLocationField.Text = selectedFile;
		}
		private void scriptNameField_TextChanged(object sender, System.EventArgs e)
		{
			page.ValidatePage();
			// Focus is put back on the box being edited after validation runs.
			scriptNameField.Focus();
		}
		private void scriptLocationField_TextChanged(object sender, System.EventArgs e)
		{
			page.ValidatePage();
			scriptLocationField.Focus();
		}
		public String GetLocation()
		{
			// Trailing backslashes are removed, so "C:\ds\a\\" is returned as "C:\ds\a".
			return scriptLocationField.Text.TrimEnd(new char[]{'\\'});
		}
		public String GetScriptName()
		{
			return scriptNameField.Text;
		}
	}
}
