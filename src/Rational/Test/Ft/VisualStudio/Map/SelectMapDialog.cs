/*
 * A modal dialog that lets the user pick the map for a script. AskForMapName fills the list with a
 * localized local-map entry followed by the datastore's shared maps, preselects the current map
 * and shows the dialog. Clicking the list copies the chosen name into the text box. Typing in the
 * box selects an exactly matching entry, and the OK button is enabled only when the text names a
 * listed entry. OK returns the text box contents; any other close returns the current map
 * unchanged.
 */
using Rational.Test.Ft.Util;
namespace Rational.Test.Ft.VisualStudio.Map
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Rational.Test.Ft.Cm;
	using Rational.Test.Ft.Script.Impl;
	using Message = Rational.Test.Ft.Util.Message;

	/// <summary>
	/// The Select map dialog.
	/// </summary>
	internal class SelectMapDialog : Form, Rational.Test.Ft.VisualStudio.Script.IMapSelector
	{
        private System.Windows.Forms.ListView listViewMaps;
        private System.Windows.Forms.TextBox textBoxMapName;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelMapName;

		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.ImageList imageListSmall;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The localized label is both the first list entry and the value compared with currentMap
		/// to mean the local map.
		/// </summary>
		private string LOCAL_MAP = Message.Fmt("vs.local_map");

		/// <summary>
		/// Main constructor.
		/// </summary>
		public SelectMapDialog()
		{
			InitializeComponent();
			Text = Message.Fmt("vs.selectmapdialog.selectalog");
			labelMapName.Text = Message.Fmt("vs.selectmapdialog.label");
			buttonOK.Text = Message.Fmt("vs.selectmapdialog.ok");
			buttonCancel.Text = Message.Fmt("vs.selectmapdialog.cancel");
			buttonHelp.Text = Message.Fmt("vs.selectmapdialog.help");
		}

        /// <summary>
        /// Lists the local map and the shared maps of the datastore and
        /// lets the user choose one.
        /// </summary>
        /// <param name="datastore">datastore directory</param>
        /// <param name="currentMap">the map currently in use</param>
        /// <returns>The chosen map name, or the current map if none is chosen.</returns>
        public string AskForMapName(string datastore,string currentMap) 
		{
			// Trailing backslashes are removed before the datastore lookup, so "ds\\" and "ds"
			// give the same definition.
			datastore = datastore.TrimEnd(new char[]{'\\'});
			IEnumerator mapsList = DatastoreDefinition.Get(datastore).GetSharedMaps();

			listViewMaps.View = View.List;
			listViewMaps.LabelEdit = false;
			listViewMaps.AllowColumnReorder = false;
			listViewMaps.CheckBoxes = false;
			listViewMaps.FullRowSelect = true;
			listViewMaps.GridLines = false;
			listViewMaps.Clear();
			ListViewItem item = new ListViewItem(LOCAL_MAP,0);
			// A null currentMap is treated as the local map.
			if(currentMap==null || currentMap.Equals(LOCAL_MAP)) 
			{
				item.Selected = true;
			}
			listViewMaps.Items.Add(item);
			if (mapsList != null)
			{
				mapsList.Reset();
				while (mapsList.MoveNext())
				{
					string map = (string)mapsList.Current;
					item = new ListViewItem(map, 0);
					listViewMaps.Items.Add(item);
					if(currentMap != null && currentMap.Equals(map)) 
					{
						item.Selected = true;
					}
				}
			}
			// The OK button's enabled state is left as it is until a key or mouse event updates
			// it.
			textBoxMapName.Text = currentMap;

			DialogResult result = this.ShowDialog();
			if(result == DialogResult.OK) 
			{
				return textBoxMapName.Text;
			}
			else 
			{
				// Cancel also clears the text box, but the current map is returned in that case
				// anyway.
				return currentMap; //no map is chosen so return the current map
			}
		}

        /// <summary>
        /// Cleans up any resources being used.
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
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SelectMapDialog));
			this.textBoxMapName = new System.Windows.Forms.TextBox();
			this.listViewMaps = new System.Windows.Forms.ListView();
			this.imageListSmall = new System.Windows.Forms.ImageList(this.components);
			this.labelMapName = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBoxMapName
			// 
			this.textBoxMapName.Location = new System.Drawing.Point(8, 264);
			this.textBoxMapName.Name = "textBoxMapName";
			this.textBoxMapName.Size = new System.Drawing.Size(272, 20);
			this.textBoxMapName.TabIndex = 0;
			this.textBoxMapName.Text = "";
			this.textBoxMapName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxMapName_KeyUp);
			// 
			// listViewMaps
			// 
			this.listViewMaps.HideSelection = false;
			this.listViewMaps.Location = new System.Drawing.Point(8, 16);
			this.listViewMaps.MultiSelect = false;
			this.listViewMaps.Name = "listViewMaps";
			this.listViewMaps.Size = new System.Drawing.Size(272, 216);
			this.listViewMaps.SmallImageList = this.imageListSmall;
			this.listViewMaps.TabIndex = 1;
			this.listViewMaps.View = System.Windows.Forms.View.List;
			this.listViewMaps.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listViewMaps_MouseUp);
			// 
			// imageListSmall
			// 
			this.imageListSmall.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSmall.ImageStream")));
			this.imageListSmall.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// labelMapName
			// 
			this.labelMapName.AutoSize = true;
			this.labelMapName.Location = new System.Drawing.Point(8, 240);
			this.labelMapName.Name = "labelMapName";
			this.labelMapName.Size = new System.Drawing.Size(0, 16);
			this.labelMapName.TabIndex = 2;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(48, 288);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(72, 24);
			this.buttonOK.TabIndex = 3;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(128, 288);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(72, 24);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonHelp
			// 
			this.buttonHelp.Location = new System.Drawing.Point(208, 288);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(72, 24);
			this.buttonHelp.TabIndex = 5;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// SelectMapDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(292, 319);
			this.ControlBox = false;
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelMapName);
			this.Controls.Add(this.listViewMaps);
			this.Controls.Add(this.textBoxMapName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectMapDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			textBoxMapName.Text = "";
		}

		private void textBoxMapName_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Matching is exact and case-sensitive; the first matching entry is selected and OK is
			// enabled, and any text naming no entry disables OK.
			listViewMaps.SelectedItems.Clear();
			foreach(ListViewItem item in listViewMaps.Items) 
			{
				if(textBoxMapName.Text == item.Text) 
				{
					item.Selected = true;
					buttonOK.Enabled = true;
					return;
				}
			}
			buttonOK.Enabled = false;
		}

		private void listViewMaps_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ListView.SelectedListViewItemCollection selectedItems;
			int cntr;

			//
			// Update the textBoxMapName
			//
			selectedItems = listViewMaps.SelectedItems;
			// MultiSelect is off, so at most one item is selected and the first one is used.
			cntr = selectedItems.Count;
			if(cntr  > 0) 
			{
				ListViewItem item = selectedItems[0];
				textBoxMapName.Text = item.Text;
				buttonOK.Enabled = true;
			}
			else 
			{
				// A click that leaves nothing selected clears the name and disables OK.
				textBoxMapName.Text = "";
				buttonOK.Enabled = false;
			}
		}

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			// Opens this dialog's help topic in the IDE.
			rational_ide.GetIDE().OpenHelp("SelectTestObjectMapHelp.htm");
		}
	}
}
