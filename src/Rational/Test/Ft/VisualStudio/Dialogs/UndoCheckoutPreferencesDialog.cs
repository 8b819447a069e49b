/*
 * A modal options form with one check box that chooses whether undo checkout creates a keep file.
 * The caller sets the starting state with SetCreateKeep, shows the form and reads GetCreateKeep.
 * OK and Cancel set DialogResult, and Escape maps to Cancel. No AcceptButton is set. The Help
 * button and the F1 key both call PerformHelp, which opens a fixed help topic through
 * rational_ide. Control texts are loaded from Message.Fmt after the controls are created.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.VisualStudio.Dialogs
{
    /// <summary>
    /// user dialog for undo checkout preference options
    /// </summary>
    internal class UndoCheckoutPreferencesDialog : System.Windows.Forms.Form
	{
		private CheckBox CreateKeepFile;
		private Button CMHelpButton3;
		private Button CMOKButton3;
		private Button CMCancelButton3;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        public UndoCheckoutPreferencesDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // This must follow InitializeComponent, because it sets the text of controls that
            // InitializeComponent creates.
            InitControlText();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.CreateKeepFile = new System.Windows.Forms.CheckBox();
			this.CMHelpButton3 = new System.Windows.Forms.Button();
			this.CMOKButton3 = new System.Windows.Forms.Button();
			this.CMCancelButton3 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// CreateKeepFile
			// 
			this.CreateKeepFile.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CreateKeepFile.Location = new System.Drawing.Point(16, 35);
			this.CreateKeepFile.Name = "CreateKeepFile";
			this.CreateKeepFile.Size = new System.Drawing.Size(280, 29);
			this.CreateKeepFile.TabIndex = 0;
			// 
			// CMHelpButton3
			// 
			this.CMHelpButton3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CMHelpButton3.Location = new System.Drawing.Point(233, 111);
			this.CMHelpButton3.Name = "CMHelpButton3";
			this.CMHelpButton3.Size = new System.Drawing.Size(80, 24);
			this.CMHelpButton3.TabIndex = 3;
			this.CMHelpButton3.Click += new System.EventHandler(this.CMHelpButton3_Click);
			// 
			// CMOKButton3
			// 
			this.CMOKButton3.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.CMOKButton3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CMOKButton3.Location = new System.Drawing.Point(60, 111);
			this.CMOKButton3.Name = "CMOKButton3";
			this.CMOKButton3.Size = new System.Drawing.Size(80, 24);
			this.CMOKButton3.TabIndex = 1;
			// 
			// CMCancelButton3
			// 
			this.CMCancelButton3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CMCancelButton3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CMCancelButton3.Location = new System.Drawing.Point(147, 111);
			this.CMCancelButton3.Name = "CMCancelButton3";
			this.CMCancelButton3.Size = new System.Drawing.Size(80, 24);
			this.CMCancelButton3.TabIndex = 2;
			// 
			// UndoCheckoutPreferencesDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CMCancelButton3;
			this.ClientSize = new System.Drawing.Size(320, 141);
			this.Controls.Add(this.CMCancelButton3);
			this.Controls.Add(this.CMHelpButton3);
			this.Controls.Add(this.CMOKButton3);
			this.Controls.Add(this.CreateKeepFile);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.KeyPreview = true;
			this.Name = "UndoCheckoutPreferencesDialog";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.UndoCheckoutPreferencesDialog_Load);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler( this.UndoCheckoutPreferencesDialog_KeyUp );
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// This returns the check box state whether the form was closed with OK or Cancel, so the
		/// caller must check DialogResult before using it.
		/// </summary>
		public bool GetCreateKeep()
		{
			return CreateKeepFile.Checked;
		}

		public void SetCreateKeep(bool bCreateKeep )
		{
			CreateKeepFile.Checked = bCreateKeep;
		}

		private void UndoCheckoutPreferencesDialog_Load(object sender, System.EventArgs e)
		{
		}

        private void InitControlText()
        {
            CMCancelButton3.Text = Util.Message.Fmt("vs.undocheckoutpreferencesdialog.cancel");
            CMHelpButton3.Text = Util.Message.Fmt("vs.undocheckoutpreferencesdialog.help");
            CMOKButton3.Text = Util.Message.Fmt("vs.undocheckoutpreferencesdialog.ok");
            CreateKeepFile.Text = Util.Message.Fmt("vs.undocheckoutpreferencesdialog.createkeepfile");
            this.Text = Util.Message.Fmt("vs.undocheckoutpreferencesdialog");
        }

        private void CMHelpButton3_Click(object sender, System.EventArgs e)
		{
			PerformHelp();
		}

        /// <summary>
        /// Public so that the button handler and the F1 handler share one topic, and other callers
        /// can open the same topic.
        /// </summary>
        public void PerformHelp()    
        {
            rational_ide rida =  rational_ide.GetIDE();
            rida.OpenHelp("Nt_CC_UndoCheckoutOpts.htm");
        }

        /// <summary>
        /// KeyPreview is set in InitializeComponent, so this form-level handler sees F1 even when a
        /// button or the check box has focus.
        /// </summary>
        private void UndoCheckoutPreferencesDialog_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                PerformHelp();
            }
        }
	}
}
