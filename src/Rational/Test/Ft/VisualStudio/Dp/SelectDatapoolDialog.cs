/*
 * Shows a modal dialog that lists a datastore's shared datapools below a localized local-datapool
 * entry and returns the name the user picks or types. AskForDatapoolName fills the list,
 * preselects the current datapool and shows the dialog. On OK it returns the text box contents;
 * otherwise it returns the datapool that was passed in. Typing in the text box selects the first
 * entry whose beginning matches and disables OK when none does. Clicking or double-clicking an
 * entry copies its text into the text box, and F1 opens help.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.VisualStudio.Assets;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Dp
{
	/// <summary>
	/// Summary description for SelectDatapoolDialog.
	/// The dialog to pick a datapool.
	/// </summary>
	internal class SelectDatapoolDialog : System.Windows.Forms.Form, Rational.Test.Ft.VisualStudio.Script.IDatapoolSelector
	{
		/// <summary>
		/// The localized label used as the first list entry and as the text box value when there is
		/// no datapool or it is private.
		/// </summary>
		private string LOCAL_DATAPOOL = Message.Fmt("vs.local_datapool");
		private System.Windows.Forms.ListView listViewDatapools;
		private System.Windows.Forms.TextBox textBoxDatapoolName;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelDatapoolName;

		private System.Windows.Forms.ImageList imageListSmall;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;


		public SelectDatapoolDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.Text = Message.Fmt("vs.selectdatapooldialog.selectadatapool");
			labelDatapoolName.Text = Message.Fmt("vs.selectdatapooldialog.label");
			buttonOK.Text = Message.Fmt("vs.selectdatapooldialog.ok");
			buttonCancel.Text = Message.Fmt("vs.selectdatapooldialog.cancel");
		}

		//
		// Ask for datastore name
		//
		public string AskForDatapoolName(string datastore, string currentDatapool)
		{
			// Trailing backslashes are removed before the lookup; e.g. "store\\" becomes "store".
			datastore = datastore.TrimEnd('\\');
			DatastoreDefinition def = DatastoreDefinition.Get(datastore);

			System.Collections.IEnumerator dpIter = def.GetSharedDatapools();

			listViewDatapools.View = View.List;
			listViewDatapools.LabelEdit = false;
			listViewDatapools.AllowColumnReorder = false;
			listViewDatapools.CheckBoxes = false;
			listViewDatapools.FullRowSelect = true;
			listViewDatapools.GridLines = false;

			// Clears the previous items so that showing the dialog again does not duplicate the
			// list.
			listViewDatapools.Clear();

			ListViewItem item = new ListViewItem(LOCAL_DATAPOOL, 0);
			// A null current datapool selects the local entry.
			if(currentDatapool == null || currentDatapool.Equals(LOCAL_DATAPOOL))
			{
				item.Selected = true;
			}
			listViewDatapools.Items.Add(item);

			if (dpIter != null)
			{
				// Rewinds the enumerator so enumeration starts at the first datapool.
				dpIter.Reset();
				while (dpIter.MoveNext())
				{
					string dp = (string)dpIter.Current;
					item = new ListViewItem(dp, 0);
					listViewDatapools.Items.Add(item);
					if(currentDatapool == null)
					{
						if(dp.Equals(LOCAL_DATAPOOL))
						{
							item.Selected = true;
						}
					}
					else if(currentDatapool.Equals(dp))
					{
						item.Selected = true;
					}
				}
			}
			if(currentDatapool == null)
			{
				textBoxDatapoolName.Text = LOCAL_DATAPOOL;
			}

			else
			{
				// Private datapools are shown as the local entry rather than by name.
				if(Rational.Test.Ft.Util.FileManager.IsPrivateDatapool(currentDatapool))
				{
					textBoxDatapoolName.Text = LOCAL_DATAPOOL;
				}
				else
				{
					textBoxDatapoolName.Text = currentDatapool;
				}
			}
			if(ShowDialog() == DialogResult.OK)
			{
				return textBoxDatapoolName.Text;		
			}
			else
			{
				// Cancel returns the original value unchanged, which may be null.
				return currentDatapool;
			}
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SelectDatapoolDialog));
			this.textBoxDatapoolName = new System.Windows.Forms.TextBox();
			this.listViewDatapools = new System.Windows.Forms.ListView();
			this.imageListSmall = new System.Windows.Forms.ImageList(this.components);
			this.labelDatapoolName = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBoxDatapoolName
			// 
			this.textBoxDatapoolName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBoxDatapoolName.Location = new System.Drawing.Point(8, 264);
			this.textBoxDatapoolName.Name = "textBoxDatapoolName";
			this.textBoxDatapoolName.Size = new System.Drawing.Size(272, 21);
			this.textBoxDatapoolName.TabIndex = 0;
			this.textBoxDatapoolName.Text = "";
			this.textBoxDatapoolName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxDatapoolName_KeyUp);
			// 
			// listViewDatapools
			// 
			this.listViewDatapools.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.listViewDatapools.HideSelection = false;
			this.listViewDatapools.Location = new System.Drawing.Point(8, 16);
			this.listViewDatapools.MultiSelect = false;
			this.listViewDatapools.Name = "listViewDatapools";
			this.listViewDatapools.Size = new System.Drawing.Size(272, 216);
			this.listViewDatapools.SmallImageList = this.imageListSmall;
			this.listViewDatapools.TabIndex = 1;
			this.listViewDatapools.View = System.Windows.Forms.View.List;
			this.listViewDatapools.DoubleClick += new System.EventHandler(this.listViewDatapools_DoubleClick);
			this.listViewDatapools.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listViewDatapools_MouseUp);
			// 
			// imageListSmall
			// 
			this.imageListSmall.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSmall.ImageStream")));
			this.imageListSmall.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// labelDatapoolName
			// 
			this.labelDatapoolName.AutoSize = true;
			this.labelDatapoolName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelDatapoolName.Location = new System.Drawing.Point(8, 240);
			this.labelDatapoolName.Name = "labelDatapoolName";
			this.labelDatapoolName.Size = new System.Drawing.Size(0, 17);
			this.labelDatapoolName.TabIndex = 2;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonOK.Location = new System.Drawing.Point(124, 288);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(72, 24);
			this.buttonOK.TabIndex = 3;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonCancel.Location = new System.Drawing.Point(204, 288);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(72, 24);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// SelectDatapoolDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(292, 319);
			this.ControlBox = false;
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelDatapoolName);
			this.Controls.Add(this.listViewDatapools);
			this.Controls.Add(this.textBoxDatapoolName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectDatapoolDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SelectDatapoolDialog_KeyUp);
			this.ResumeLayout(false);
		}
		#endregion

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// Only the text box is cleared; AskForDatapoolName still returns currentDatapool on
			// cancel.
			textBoxDatapoolName.Text = "";
		}

		private void textBoxDatapoolName_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			listViewDatapools.SelectedItems.Clear();

			string listItem;
			string textBoxString = textBoxDatapoolName.Text;
			int stringLength = textBoxString.Length;

			foreach(ListViewItem item in listViewDatapools.Items)
			{
				listItem = item.Text;
		
				// Compares only the typed length, ignoring case; e.g. "ord" matches "Orders", and
				// empty text matches the first entry.
				if(String.Compare(textBoxString, 0, listItem, 0, stringLength, true) == 0)
				{
					item.Selected = true;
					buttonOK.Enabled = true;
					listViewDatapools.EnsureVisible(item.Index);
					return;
				}
			}
			// if we didn't find anything above
			buttonOK.Enabled = false;
		}

		private void listViewDatapools_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Any mouse release resyncs the text box; clicking empty space clears it and disables
			// OK.
			ListView.SelectedListViewItemCollection items = listViewDatapools.SelectedItems;
			if(items.Count > 0)
			{
				ListViewItem item = items[0];
				textBoxDatapoolName.Text = item.Text;
				buttonOK.Enabled = true;
			}
			else
			{
				textBoxDatapoolName.Text = "";
				buttonOK.Enabled = false;
			}
		}

		private void listViewDatapools_DoubleClick(object sender, System.EventArgs e)
		{
			// mouse must be over valid item
			ListView.SelectedListViewItemCollection items = listViewDatapools.SelectedItems;
			if(items.Count > 0)
			{
				ListViewItem item = items[0];
				textBoxDatapoolName.Text = item.Text;
				// Setting DialogResult before Close makes ShowDialog return OK, just as the OK
				// button does.
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void SelectDatapoolDialog_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F1)
			{
				PerformHelp();
			}
		}

		private void PerformHelp()
		{
			// F1 opens the help page for this dialog through the IDE.
			rational_ide ide = rational_ide.GetIDE();
			ide.OpenHelp("SelectDatapoolDB.htm");
		}
	}
}
