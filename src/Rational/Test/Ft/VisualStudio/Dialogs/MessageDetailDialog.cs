/*
 * A fixed-size modal form that shows a message above a list box of details, with Yes and No
 * buttons. Its controls are public, so the caller sets the label text, list items, button texts
 * and title before ShowDialog. Yes returns DialogResult.Yes and No returns DialogResult.No. Enter
 * maps to Yes through AcceptButton, and Escape maps to No through CancelButton.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rational.Test.Ft.VisualStudio.Dialogs
{
	/// <summary>
	/// This dlg is used to deliver messages with additional details in a listbox.
	/// </summary>
	internal class MessageDetailDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Public so that a caller such as UIMessage can fill in the texts and details directly.
		/// </summary>
		public Label labelMessage;
		public ListBox listDetails;
		public Button buttonYes;
		public Button buttonNo;
        /// <summary>
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.Container components = null;

		public MessageDetailDialog()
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
			this.labelMessage = new System.Windows.Forms.Label();
			this.buttonYes = new System.Windows.Forms.Button();
			this.listDetails = new System.Windows.Forms.ListBox();
			this.buttonNo = new System.Windows.Forms.Button();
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
			// buttonYes
			// 
			this.buttonYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.buttonYes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonYes.Location = new System.Drawing.Point(104, 160);
			this.buttonYes.Name = "buttonYes";
			this.buttonYes.Size = new System.Drawing.Size(80, 24);
			this.buttonYes.TabIndex = 2;
			this.buttonYes.Click += new System.EventHandler(this.buttonYes_Click);
			// 
			// listDetails
			// 
			this.listDetails.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.listDetails.Location = new System.Drawing.Point(8, 80);
			this.listDetails.Name = "listDetails";
			this.listDetails.Size = new System.Drawing.Size(360, 56);
			this.listDetails.TabIndex = 3;
			// 
			// buttonNo
			// 
			this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.No;
			this.buttonNo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonNo.Location = new System.Drawing.Point(192, 160);
			this.buttonNo.Name = "buttonNo";
			this.buttonNo.Size = new System.Drawing.Size(80, 24);
			this.buttonNo.TabIndex = 4;
			this.buttonNo.Click += new System.EventHandler(this.buttonNo_Click);
			// 
			// MessageDetailDialog
			// 
			this.AcceptButton = this.buttonYes;
			this.AccessibleRole = System.Windows.Forms.AccessibleRole.Dialog;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonNo;
			this.ClientSize = new System.Drawing.Size(376, 194);
			this.Controls.Add(this.buttonNo);
			this.Controls.Add(this.listDetails);
			this.Controls.Add(this.buttonYes);
			this.Controls.Add(this.labelMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MessageDetailDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Each button's DialogResult is set in InitializeComponent, so ShowDialog already returns
		/// Yes or No when this handler closes the form.
		/// </summary>
		private void buttonYes_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void buttonNo_Click(object sender, System.EventArgs e)
		{	
			Close();
		}
	}
}
