using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rational.Test.Ft.VisualStudio.Dialogs
{
	/// <summary>
	/// message delivery dialog with a check box
	/// </summary>
	internal class MessageCheckDialog : System.Windows.Forms.Form
	{
		private CheckBox checkBoxMessage;
		private Label labelMessage;
		private Button buttonOK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// creates this object
        /// </summary>
		public MessageCheckDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The button text comes from the message catalog, so it must be set after
			// InitializeComponent creates the button.
			this.buttonOK.Text = Util.Message.Fmt("vs.messagecheckdialog.ok");

		}

		/// <summary>
		/// open dialog
		/// </summary>
		/// <param name="title">The Dlg title.</param>
		/// <param name="checkMessage">The checkMessage (hot checkbox text).</param>
		/// <param name="message">The message.</param>
		/// <returns>whether the check box was checked.</returns>
		public static bool OpenCheckInformation( string title, string checkMessage, string message)
		{
			// A new dialog is built per call. Title, checkbox text and message must be set before
			// ShowDialog, because ShowDialog blocks until the user closes it.
			MessageCheckDialog dlg = new MessageCheckDialog();
			dlg.Text = title;
			dlg.checkBoxMessage.Text = checkMessage;
			dlg.labelMessage.Text = message;
			DialogResult result = dlg.ShowDialog();
			// OK comes from the button or Enter (AcceptButton). Closing the window with the title
			// bar button yields Cancel.
			if (result == DialogResult.OK || result == DialogResult.Cancel )
			{
				dlg.Dispose( true );
			}
			// Returns the checkbox state as the user left it. The caller treats true as "don't
			// show this again".
			return dlg.checkBoxMessage.Checked;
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
			this.checkBoxMessage = new System.Windows.Forms.CheckBox();
			this.labelMessage = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// checkBoxMessage
			// 
			this.checkBoxMessage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.checkBoxMessage.Location = new System.Drawing.Point(8, 120);
			this.checkBoxMessage.Name = "checkBoxMessage";
			this.checkBoxMessage.Size = new System.Drawing.Size(360, 24);
			this.checkBoxMessage.TabIndex = 0;
			// 
			// labelMessage
			// 
			this.labelMessage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelMessage.Location = new System.Drawing.Point(16, 8);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(352, 96);
			this.labelMessage.TabIndex = 1;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonOK.Location = new System.Drawing.Point(144, 160);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 24);
			this.buttonOK.TabIndex = 2;
			// 
			// MessageCheckDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(376, 194);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.checkBoxMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MessageCheckDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
