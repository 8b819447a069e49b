/*
 * Shows a fixed-size form, centered on its parent, where the user picks reserved or unreserved
 * checkout with two radio buttons under a label, plus OK, Cancel and Help buttons. Layout, fonts
 * and the default choice are set in code, and the captions come from Message.Fmt keys applied
 * after the controls are built. A caller sets the choice with SetReserved and reads it back with
 * GetReserved.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Message = Rational.Test.Ft.Util.Message;


namespace Rational.Test.Ft.VisualStudio.Dialogs
{
	/// <summary xml:space="preserve">
	/// DESCRIPTION:  A dialog that allows users to select checkout preferences for the current session.
	/// </summary>
	
	internal class CheckoutPreferencesDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RadioButton ReservedButton;
		private System.Windows.Forms.Label CheckoutPreferencesLabelText;
		private System.Windows.Forms.Button CMOKButton1;
		private System.Windows.Forms.Button CMHelpButton1;
		private System.Windows.Forms.Button CMCancelButton1;
		private System.Windows.Forms.RadioButton UnreservedButton;
		private System.ComponentModel.Container components = null;

		public bool GetReserved()
		{
			// Only the reserved button is read. Unreserved starts checked in InitializeComponent,
			// so without a SetReserved call this returns false.
			return ReservedButton.Checked;
		}

		public void SetReserved(bool bReserved)
		{
			// Both buttons are set explicitly so that exactly one of them is checked. For example,
			// SetReserved(true) checks Reserved and unchecks Unreserved, and GetReserved then
			// returns true.
			ReservedButton.Checked = bReserved;
			UnreservedButton.Checked = !bReserved;
		}

		public CheckoutPreferencesDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Comes after InitializeComponent because it writes to controls created there; these
			// captions are the only text those controls get.
			InitControlText();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		void InitControlText()
		{
			CMCancelButton1.Text = Message.Fmt("vs.checkoutpreferencesdialog.cancel");
			CMHelpButton1.Text = Message.Fmt("vs.checkoutpreferencesdialog.help");
			CMOKButton1.Text = Message.Fmt("vs.checkoutpreferencesdialog.ok");
			UnreservedButton.Text = Message.Fmt("vs.checkoutpreferencesdialog.unreserved");
			ReservedButton.Text = Message.Fmt("vs.checkoutpreferencesdialog.reserved");
			this.Text = Message.Fmt("vs.checkoutpreferencesdialog");
			CheckoutPreferencesLabelText.Text = Message.Fmt("vs.checkoutpreferencesdialog.label");
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent()
		{
			this.ReservedButton = new System.Windows.Forms.RadioButton();

			this.UnreservedButton = new System.Windows.Forms.RadioButton();

			this.CheckoutPreferencesLabelText = new System.Windows.Forms.Label();

			this.CMOKButton1 = new System.Windows.Forms.Button();

			this.CMHelpButton1 = new System.Windows.Forms.Button();

			this.CMCancelButton1 = new System.Windows.Forms.Button();

			this.SuspendLayout();

			this.ReservedButton.AllowDrop = true;

			this.ReservedButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			this.ReservedButton.Location = new System.Drawing.Point(13, 72);

			this.ReservedButton.Name = "ReservedButton";

			this.ReservedButton.Size = new System.Drawing.Size(299, 21);

			this.ReservedButton.TabIndex = 1;

			this.UnreservedButton.Checked = true;

			this.UnreservedButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			this.UnreservedButton.Location = new System.Drawing.Point(13, 104);

			this.UnreservedButton.Name = "UnreservedButton";

			this.UnreservedButton.Size = new System.Drawing.Size(299, 21);

			this.UnreservedButton.TabIndex = 2;

			this.UnreservedButton.TabStop = true;

			this.CheckoutPreferencesLabelText.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			this.CheckoutPreferencesLabelText.Location = new System.Drawing.Point(2, 2);

			this.CheckoutPreferencesLabelText.Name = "CheckoutPreferencesLabelText";

			this.CheckoutPreferencesLabelText.Size = new System.Drawing.Size(320, 57);

			this.CheckoutPreferencesLabelText.TabIndex = 0;

			this.CMOKButton1.DialogResult = System.Windows.Forms.DialogResult.OK;

			this.CMOKButton1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			this.CMOKButton1.Location = new System.Drawing.Point(80, 136);

			this.CMOKButton1.Name = "CMOKButton1";

			this.CMOKButton1.Size = new System.Drawing.Size(80, 24);

			this.CMOKButton1.TabIndex = 3;

			this.CMHelpButton1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			this.CMHelpButton1.Location = new System.Drawing.Point(256, 136);

			this.CMHelpButton1.Name = "CMHelpButton1";

			this.CMHelpButton1.Size = new System.Drawing.Size(80, 24);

			this.CMHelpButton1.TabIndex = 5;

			this.CMHelpButton1.Click += new System.EventHandler(this.CMHelpButton1_Click);

			this.CMCancelButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;

			this.CMCancelButton1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			this.CMCancelButton1.Location = new System.Drawing.Point(168, 136);

			this.CMCancelButton1.Name = "CMCancelButton1";

			this.CMCancelButton1.Size = new System.Drawing.Size(80, 24);

			this.CMCancelButton1.TabIndex = 4;

			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);

			this.CancelButton = this.CMCancelButton1;

			this.ClientSize = new System.Drawing.Size(339, 166);

			this.Controls.Add(this.CMCancelButton1);

			this.Controls.Add(this.CMHelpButton1);

			this.Controls.Add(this.CMOKButton1);

			this.Controls.Add(this.CheckoutPreferencesLabelText);

			this.Controls.Add(this.UnreservedButton);

			this.Controls.Add(this.ReservedButton);

			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;

			this.MaximizeBox = false;

			this.MinimizeBox = false;

			this.Name = "CheckoutPreferencesDialog";

			this.ShowInTaskbar = false;

			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.CheckoutPreferencesDialog_KeyUp);

			this.ResumeLayout(false);
		}
		#endregion

		private void CMHelpButton1_Click(object sender, System.EventArgs e)
		{
			PerformHelp();
		}

		private void CheckoutPreferencesDialog_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
			if (e.KeyCode == Keys.F1) {
				PerformHelp();
			}
		}

		public void PerformHelp() {
			// The Help button and the F1 handler both route here.
			rational_ide.GetIDE().OpenHelp("NT_CC_CheckoutOpts.htm");
		}

	}
}
