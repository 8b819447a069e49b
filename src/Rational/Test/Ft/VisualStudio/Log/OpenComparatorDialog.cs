/*
 * Lists the actual-result files of verification points recorded in a log folder, and opens the
 * comparator on the chosen one. The constructor localizes every label and fills the list, then
 * selects the first entry and copies its display name into the text box. Clicking an item or
 * typing an exact display name keeps the list selection and text box in step, and enables or
 * disables View Results and OK together. Both buttons open the comparator for the selected item's
 * file, which is kept in the item's Tag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.VisualStudio.Dialogs;
using Message = Rational.Test.Ft.Util.Message;

/**
* Used to resolve differences for a VP.
*/
namespace Rational.Test.Ft.VisualStudio.Log
{
	public class OpenComparatorDialog : Form
	{
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.ImageList imageListSmall;
		private System.Windows.Forms.Label labelVpName;
		private System.Windows.Forms.ListView listViewVPs;
		private System.Windows.Forms.TextBox textBoxVPName;
		private System.Windows.Forms.Button buttonViewResults;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelFailedVps;
		/// <summary>
		/// This is the log folder passed to VPManager and to the comparator. It is set before
		/// InitializeComponent runs and is not changed afterwards.
		/// </summary>
		private string logFolder;

		public OpenComparatorDialog(string logFolder)
		{
			this.logFolder = logFolder;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Text = Message.Fmt("vs.opencomparatordialog.open_comparator_title");
			this.labelFailedVps.Text = Message.Fmt("vs.opencomparatordialog.failedvps");
			this.labelVpName.Text = Message.Fmt("vs.opencomparatordialog.labelvpname");
			this.buttonViewResults.Text = Message.Fmt("vs.opencomparatordialog.viewresults");
			this.buttonOK.Text = Message.Fmt("vs.opencomparatordialog.ok");
			this.buttonCancel.Text = Message.Fmt("vs.opencomparatordialog.cancel");
			this.buttonHelp.Text = Message.Fmt("vs.opencomparatordialog.help");
			LoadListView();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Here the components container owns only the image list, so disposing it releases the
			// list images.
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OpenComparatorDialog));
			this.buttonHelp = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.labelVpName = new System.Windows.Forms.Label();
			this.listViewVPs = new System.Windows.Forms.ListView();
			this.imageListSmall = new System.Windows.Forms.ImageList(this.components);
			this.textBoxVPName = new System.Windows.Forms.TextBox();
			this.buttonViewResults = new System.Windows.Forms.Button();
			this.labelFailedVps = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// buttonHelp
			// 
			this.buttonHelp.Location = new System.Drawing.Point(312, 320);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(72, 24);
			this.buttonHelp.TabIndex = 11;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(232, 320);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(72, 24);
			this.buttonCancel.TabIndex = 10;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(152, 320);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(72, 24);
			this.buttonOK.TabIndex = 9;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// labelVpName
			// 
			this.labelVpName.AutoSize = true;
			this.labelVpName.Location = new System.Drawing.Point(8, 264);
			this.labelVpName.Name = "labelVpName";
			this.labelVpName.Size = new System.Drawing.Size(0, 16);
			this.labelVpName.TabIndex = 6;
			// 
			// listViewVPs
			// 
			this.listViewVPs.FullRowSelect = true;
			this.listViewVPs.HideSelection = false;
			this.listViewVPs.Location = new System.Drawing.Point(8, 40);
			this.listViewVPs.MultiSelect = false;
			this.listViewVPs.Name = "listViewVPs";
			this.listViewVPs.Size = new System.Drawing.Size(376, 216);
			this.listViewVPs.SmallImageList = this.imageListSmall;
			this.listViewVPs.TabIndex = 5;
			this.listViewVPs.View = System.Windows.Forms.View.List;
			this.listViewVPs.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listViewVPs_MouseUp);
			// 
			// imageListSmall
			// 
			this.imageListSmall.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSmall.ImageStream")));
			this.imageListSmall.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// textBoxVPName
			// 
			this.textBoxVPName.Location = new System.Drawing.Point(8, 288);
			this.textBoxVPName.Name = "textBoxVPName";
			this.textBoxVPName.Size = new System.Drawing.Size(376, 20);
			this.textBoxVPName.TabIndex = 7;
			this.textBoxVPName.Text = "";
			this.textBoxVPName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxVPName_KeyUp);
			// 
			// buttonViewResults
			// 
			this.buttonViewResults.Location = new System.Drawing.Point(24, 320);
			this.buttonViewResults.Name = "buttonViewResults";
			this.buttonViewResults.Size = new System.Drawing.Size(120, 24);
			this.buttonViewResults.TabIndex = 8;
			this.buttonViewResults.Click += new System.EventHandler(this.buttonViewResults_Click);
			// 
			// labelFailedVps
			// 
			this.labelFailedVps.AutoSize = true;
			this.labelFailedVps.Location = new System.Drawing.Point(16, 8);
			this.labelFailedVps.Name = "labelFailedVps";
			this.labelFailedVps.Size = new System.Drawing.Size(0, 16);
			this.labelFailedVps.TabIndex = 12;
			// 
			// OpenComparatorDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(390, 350);
			this.ControlBox = false;
			this.Controls.Add(this.labelFailedVps);
			this.Controls.Add(this.buttonViewResults);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelVpName);
			this.Controls.Add(this.listViewVPs);
			this.Controls.Add(this.textBoxVPName);
			this.Controls.Add(this.buttonHelp);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "OpenComparatorDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Each item shows the name VPManager derives from its actual file and keeps the full
		/// actual path in Tag. The folder must hold at least one actual VP, since the first item is
		/// selected without a count check.
		/// </summary>
		private void LoadListView() {
			string[] actualVps = VPManager.GetActualVPs(logFolder);
			foreach (string vp in actualVps) {
				ListViewItem item = new ListViewItem(VPManager.GetVPNameFromActual(vp), 0);
				item.Tag = vp;
				this.listViewVPs.Items.Add(item);
			}
			//select the first one
			this.listViewVPs.Items[0].Selected = true;
			//put the full name in the text box
			this.textBoxVPName.Text = this.listViewVPs.Items[0].Text;
		}

		/**
		* Called when the button View Results is clicked.
		*/
		private void buttonViewResults_Click(object sender, EventArgs e) {
			//check whether a file is selected
			if (listViewVPs.SelectedItems.Count > 0) {
				// With MultiSelect off this is the only selected item, and its Tag holds the
				// actual-file path passed to the comparator, not the display name.
				ListViewItem lvitem = listViewVPs.SelectedItems[0];
				//lauch the comparator
				OpenComparatorAction.OpenComparator(logFolder, (string) lvitem.Tag);
			}
			else {
				// With nothing selected, an error message is shown instead and no comparator
				// opens.
				string msg = Message.Fmt("vs.opencomparatorpage.open_error");
				new UIMessage().ShowError(msg);
			}
		}

		/// <summary>
		/// OK runs the same action as View Results; the button's OK DialogResult then ends a modal
		/// showing of the dialog.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e) 
		{
			buttonViewResults_Click(sender, e);
		}
		
		/// <summary>
		/// Matching is exact and case-sensitive on display names. The first match is selected and
		/// both buttons are enabled; with no match the selection stays cleared and both buttons are
		/// disabled.
		/// </summary>
		private void textBoxVPName_KeyUp(object sender, KeyEventArgs e) 
		{
			//unselect all the items
			listViewVPs.SelectedItems.Clear();
			foreach (ListViewItem lvitem in listViewVPs.Items) {
				//if the item has the same name as the text box's text
				if (textBoxVPName.Text == lvitem.Text) {
					//then select it
					lvitem.Selected = true;
					this.buttonViewResults.Enabled = true;
					this.buttonOK.Enabled = true;
					return;
				}
			}

			//this item does not exist
			//so disable the view result button
			this.buttonViewResults.Enabled = false;
			this.buttonOK.Enabled = false;
		}

		/// <summary>
		/// The selection is read after the mouse is released, so a click that leaves nothing
		/// selected also clears the text box and disables both buttons.
		/// </summary>
		private void listViewVPs_MouseUp(object sender, MouseEventArgs e) 
		{
			//check whether a file is selected
			if (listViewVPs.SelectedItems.Count > 0) {
				ListViewItem item = listViewVPs.SelectedItems[0];
				this.textBoxVPName.Text = item.Text;
				this.buttonViewResults.Enabled = true;
				this.buttonOK.Enabled = true;
			}
			else {
				this.textBoxVPName.Text = "";
				this.buttonViewResults.Enabled = false;
				this.buttonOK.Enabled = false;
			}
		}

		private void buttonHelp_Click(object sender, EventArgs e) 
		{
			ide idevs = rational_ide.GetIDE();
			idevs.OpenHelp("OpenComparatorPage.html");		
		}
	}
}
