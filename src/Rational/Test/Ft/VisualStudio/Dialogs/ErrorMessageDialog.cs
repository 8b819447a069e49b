/*
 * Shows a modal error dialog with a message label, an OK button and a collapsible multiline
 * details box. Show fills the title, message and details, starts in the expanded layout and blocks
 * in ShowDialog. The Details button toggles the form between two heights while hiding or showing
 * the text box. OK is both the accept and the cancel button, so Enter and Esc both close the
 * dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rational.Test.Ft.VisualStudio.Dialogs
{
	/// <summary>
	/// Summary description for ErrorMessageDialog.
	/// </summary>
	internal class ErrorMessageDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// These fields are public, so callers can change the text or buttons directly.
		/// </summary>
		public System.Windows.Forms.Label labelMessage;
		public System.Windows.Forms.Button buttonOK;
		public System.Windows.Forms.Button buttonDetails;
		private System.Windows.Forms.TextBox textDetails;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		public ErrorMessageDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			this.labelMessage = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonDetails = new System.Windows.Forms.Button();
			this.textDetails = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// labelMessage
			// 
			this.labelMessage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelMessage.Location = new System.Drawing.Point(16, 8);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(352, 64);
			this.labelMessage.TabIndex = 1;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonOK.Location = new System.Drawing.Point(200, 80);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 24);
			this.buttonOK.TabIndex = 2;
			// 
			// buttonDetails
			// 
			this.buttonDetails.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonDetails.Location = new System.Drawing.Point(288, 80);
			this.buttonDetails.Name = "buttonDetails";
			this.buttonDetails.Size = new System.Drawing.Size(80, 24);
			this.buttonDetails.TabIndex = 4;
			this.buttonDetails.Click += new System.EventHandler(this.buttonDetails_Click);
			// 
			// textDetails
			// 
			this.textDetails.BackColor = System.Drawing.SystemColors.Control;
			this.textDetails.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textDetails.Location = new System.Drawing.Point(0, 112);
			this.textDetails.Multiline = true;
			this.textDetails.Name = "textDetails";
			this.textDetails.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textDetails.Size = new System.Drawing.Size(376, 80);
			this.textDetails.TabIndex = 5;
			this.textDetails.Text = "";
			// 
			// ErrorMessageDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AccessibleRole = System.Windows.Forms.AccessibleRole.Dialog;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(376, 191);
			this.Controls.Add(this.textDetails);
			this.Controls.Add(this.buttonDetails);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ErrorMessageDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Swaps between the two layouts. From expanded, the height becomes 136, the box is hidden
		/// and the button reads Show; the next click restores 216, shows the box and changes the
		/// label back to Hide.
		/// </summary>
		private void buttonDetails_Click(object sender, System.EventArgs e)
		{
			if(this.textDetails.Visible)
			{
				this.Height = 136;
				this.textDetails.Visible = false;
				this.buttonDetails.Text = Util.Message.Fmt("errormessagedialog.show");
			}
			else
			{
				this.Height = 216;
				this.textDetails.Visible = true;
				this.buttonDetails.Text = Util.Message.Fmt("errormessagedialog.hide");
			}
		}


		/// <summary>
		/// Takes parameters, so it overloads Form.Show rather than replacing it. Unlike Form.Show,
		/// it is modal.
		/// </summary>
		public void Show (String message, String messageDetail, string title)
		{
			this.Text = title;
			this.textDetails.Text = messageDetail;
			this.labelMessage.Text = message;

			// Opens expanded at 216, with the button labelled Hide to match.
			this.Height = 216;
			this.buttonOK.Text = Util.Message.Fmt("errormessagedialog.ok");
			this.buttonDetails.Text = Util.Message.Fmt("errormessagedialog.hide");
			ShowDialog ();
		}
	}
}
