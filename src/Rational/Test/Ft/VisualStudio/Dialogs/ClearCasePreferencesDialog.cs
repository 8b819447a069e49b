/*
 * Shows a fixed-size dialog for two options: a reserved or unreserved checkout choice, and a check
 * box shown under an undo-checkout group. The dialog keeps no state of its own. Callers load the
 * values with SetReserved and SetCreateKeep before showing it and read them back with GetReserved
 * and GetCreateKeep after OK. KeyPreview is on, so F1 reaches the form's KeyUp handler from any
 * control and opens help, the same as the Help button.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rational.Test.Ft.VisualStudio.Dialogs
{
	/// <summary>
	/// Summary description for ClearCasePreferencesDialog.
	/// </summary>
	internal class ClearCasePreferencesDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Both radio buttons are children of the form, not of the group box drawn around them, so
		/// they exclude each other as siblings.
		/// </summary>
		private System.Windows.Forms.RadioButton UnreservedButton;
		private System.Windows.Forms.RadioButton ReservedButton;
		private System.Windows.Forms.GroupBox CheckoutGroupBox;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox CreateKeepFile;
		private System.Windows.Forms.Button CMCancelButton2;
		private System.Windows.Forms.Button CMHelpButton2;
		private System.Windows.Forms.Button CMOKButton2;

		public ClearCasePreferencesDialog()
		{
			InitializeComponent();
			InitControlText();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null)
					components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.CMCancelButton2 = new System.Windows.Forms.Button();
			this.CMHelpButton2 = new System.Windows.Forms.Button();
			this.CMOKButton2 = new System.Windows.Forms.Button();
			this.UnreservedButton = new System.Windows.Forms.RadioButton();
			this.ReservedButton = new System.Windows.Forms.RadioButton();
			this.CheckoutGroupBox = new System.Windows.Forms.GroupBox();
			this.CreateKeepFile = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.SuspendLayout();
			// 
			// CMCancelButton2
			// 
			this.CMCancelButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CMCancelButton2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CMCancelButton2.Location = new System.Drawing.Point(192, 192);
			this.CMCancelButton2.Name = "CMCancelButton2";
			this.CMCancelButton2.Size = new System.Drawing.Size(80, 24);
			this.CMCancelButton2.TabIndex = 20;
			// 
			// CMHelpButton2
			// 
			this.CMHelpButton2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CMHelpButton2.Location = new System.Drawing.Point(280, 192);
			this.CMHelpButton2.Name = "CMHelpButton2";
			this.CMHelpButton2.Size = new System.Drawing.Size(80, 24);
			this.CMHelpButton2.TabIndex = 21;
			this.CMHelpButton2.Click += new System.EventHandler(this.CMHelpButton2_Click);
			// 
			// CMOKButton2
			// 
			this.CMOKButton2.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.CMOKButton2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CMOKButton2.Location = new System.Drawing.Point(104, 192);
			this.CMOKButton2.Name = "CMOKButton2";
			this.CMOKButton2.Size = new System.Drawing.Size(80, 24);
			this.CMOKButton2.TabIndex = 22;
			// 
			// UnreservedButton
			// 
			this.UnreservedButton.Checked = true;
			this.UnreservedButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.UnreservedButton.Location = new System.Drawing.Point(20, 49);
			this.UnreservedButton.Name = "UnreservedButton";
			this.UnreservedButton.Size = new System.Drawing.Size(316, 20);
			this.UnreservedButton.TabIndex = 13;
			this.UnreservedButton.TabStop = true;
			// 
			// ReservedButton
			// 
			this.ReservedButton.AllowDrop = true;
			this.ReservedButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ReservedButton.Location = new System.Drawing.Point(20, 28);
			this.ReservedButton.Name = "ReservedButton";
			this.ReservedButton.Size = new System.Drawing.Size(316, 21);
			this.ReservedButton.TabIndex = 12;
			// 
			// CheckoutGroupBox
			// 
			this.CheckoutGroupBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CheckoutGroupBox.Location = new System.Drawing.Point(7, 14);
			this.CheckoutGroupBox.Name = "CheckoutGroupBox";
			this.CheckoutGroupBox.Size = new System.Drawing.Size(333, 62);
			this.CheckoutGroupBox.TabIndex = 15;
			this.CheckoutGroupBox.TabStop = false;
			// 
			// CreateKeepFile
			// 
			this.CreateKeepFile.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CreateKeepFile.Location = new System.Drawing.Point(20, 111);
			this.CreateKeepFile.Name = "CreateKeepFile";
			this.CreateKeepFile.Size = new System.Drawing.Size(313, 35);
			this.CreateKeepFile.TabIndex = 16;
			// 
			// groupBox1
			// 
			this.groupBox1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox1.Location = new System.Drawing.Point(7, 90);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(333, 63);
			this.groupBox1.TabIndex = 17;
			this.groupBox1.TabStop = false;
			// 
			// ClearCasePreferencesDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(366, 221);
			this.Controls.Add(this.CreateKeepFile);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.UnreservedButton);
			this.Controls.Add(this.ReservedButton);
			this.Controls.Add(this.CheckoutGroupBox);
			this.Controls.Add(this.CMCancelButton2);
			this.Controls.Add(this.CMHelpButton2);
			this.Controls.Add(this.CMOKButton2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.KeyPreview = true;
			this.Name = "ClearCasePreferencesDialog";
			this.ShowInTaskbar = false;
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ClearCasePreferencesDialog_KeyUp);
			this.ResumeLayout(false);

		}
		#endregion

		public bool GetCreateKeep()
		{
			return this.CreateKeepFile.Checked;
		}

		/// <summary>
		/// Only Reserved is read; Unreserved is always its opposite.
		/// </summary>
		public bool GetReserved()
		{
			return this.ReservedButton.Checked;
		}

		public void SetCreateKeep(bool bCreateKeep)
		{
			this.CreateKeepFile.Checked = bCreateKeep;
		}

		public void SetReserved(bool bReserved)
		{
			// Both buttons are set explicitly, so the pair is consistent whether true or false is
			// passed.
			this.ReservedButton.Checked = bReserved;
			this.UnreservedButton.Checked = !bReserved;
		}

		private void InitControlText()
		{
			this.CMCancelButton2.Text = Util.Message.Fmt("vs.clearcasepreferencesdialog.cancel");
			this.CMHelpButton2.Text = Util.Message.Fmt("vs.clearcasepreferencesdialog.help");
			this.CMOKButton2.Text = Util.Message.Fmt("vs.clearcasepreferencesdialog.ok");
			this.UnreservedButton.Text = Util.Message.Fmt("vs.clearcasepreferencesdialog.unreserved");
			this.ReservedButton.Text = Util.Message.Fmt("vs.clearcasepreferencesdialog.reserved");
			this.CheckoutGroupBox.Text = Util.Message.Fmt("vs.clearcasepreferencesdialog.checkout");
			this.CreateKeepFile.Text = Util.Message.Fmt("vs.clearcasepreferencesdialog.createkeepfile");
			// Uses the undo-checkout caption for the group that frames the keep-file check box.
			this.groupBox1.Text = Util.Message.Fmt("vs.clearcasepreferencesdialog.undocheckout");
			this.Text = Util.Message.Fmt("vs.clearcasepreferencesdialog");
		}

		private void CMHelpButton2_Click(object sender, System.EventArgs e)
		{
			PerformHelp();
		}

		private void ClearCasePreferencesDialog_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F1)
			{
				PerformHelp();
			}
		}

		public void  PerformHelp()
		{
			// Gets the IDE object and asks it to open the options help page.
			rational_ide ide = rational_ide.GetIDE();
			// launch the external html help
			ide.OpenHelp("NTClearCaseOpts.htm");
		}
	}
}
