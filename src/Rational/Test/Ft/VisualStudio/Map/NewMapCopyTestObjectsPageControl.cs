/*
 * The control behind the new map page. Two radio buttons choose between an empty map and copying
 * test objects; only the copy choice enables the asset list. The reconnect box is enabled while a
 * script is selected. The reconnect and make-default check boxes are mirrored into flags read
 * through GetUseNewMap and GetMakeMapAsDefault.
 */
using Rational.Test.Ft.Util;
namespace Rational.Test.Ft.VisualStudio.Map
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;	
	using Rational.Test.Ft.Vp.Impl;
	using Rational.Test.Ft.Cm;
	using Rational.Test.Ft.Vp;
	using Rational.Test.Ft.Ui;
	

	/// <summary>
	/// Code-behind for the control component of the NewMapCopyTestObjectsPage.
	/// </summary>
	internal class NewMapCopyTestObjectsPageControl : System.Windows.Forms.UserControl
	{
		public System.Windows.Forms.RadioButton radioCreateEmptyMap;
		public System.Windows.Forms.RadioButton radioCopyTestObjects;
		public System.Windows.Forms.CheckBox checkMapDefault;
		public System.Windows.Forms.CheckBox checkReconnect;
		public System.Windows.Forms.ListView listAssets;
		private System.Windows.Forms.ImageList imageAssets;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Mirrors checkReconnect; false until the box is first toggled.
		/// </summary>
		private bool useNewMap;
		/// <summary>
		/// Mirrors checkMapDefault; false until the box is first toggled.
		/// </summary>
		private bool setMapAsDefault;

		public NewMapCopyTestObjectsPageControl()
		{
			InitializeComponent();
			// These states are set to remove some logical positions
			listAssets.Enabled = false;
			checkReconnect.Enabled = false;
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NewMapCopyTestObjectsPageControl));
			this.radioCreateEmptyMap = new System.Windows.Forms.RadioButton();
			this.radioCopyTestObjects = new System.Windows.Forms.RadioButton();
			this.checkReconnect = new System.Windows.Forms.CheckBox();
			this.checkMapDefault = new System.Windows.Forms.CheckBox();
			this.listAssets = new System.Windows.Forms.ListView();
			this.imageAssets = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// radioCreateEmptyMap
			// 
			this.radioCreateEmptyMap.Checked = true;
			this.radioCreateEmptyMap.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioCreateEmptyMap.Location = new System.Drawing.Point(16, 8);
			this.radioCreateEmptyMap.Name = "radioCreateEmptyMap";
			this.radioCreateEmptyMap.Size = new System.Drawing.Size(512, 16);
			this.radioCreateEmptyMap.TabIndex = 0;
			this.radioCreateEmptyMap.TabStop = true;
			this.radioCreateEmptyMap.Text = "radioCreateEmptyMap";
			this.radioCreateEmptyMap.CheckedChanged += new System.EventHandler(this.radioCreateEmptyMap_CheckedChanged);
			// 
			// radioCopyTestObjects
			// 
			this.radioCopyTestObjects.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioCopyTestObjects.Location = new System.Drawing.Point(16, 24);
			this.radioCopyTestObjects.Name = "radioCopyTestObjects";
			this.radioCopyTestObjects.Size = new System.Drawing.Size(512, 16);
			this.radioCopyTestObjects.TabIndex = 1;
			this.radioCopyTestObjects.Text = "radioCopyTestObjects";
			this.radioCopyTestObjects.CheckedChanged += new System.EventHandler(this.radioCopyTestObjects_CheckedChanged);
			// 
			// checkReconnect
			// 
			this.checkReconnect.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.checkReconnect.Location = new System.Drawing.Point(16, 224);
			this.checkReconnect.Name = "checkReconnect";
			this.checkReconnect.Size = new System.Drawing.Size(512, 16);
			this.checkReconnect.TabIndex = 3;
			this.checkReconnect.Text = "checkReconnect";
			this.checkReconnect.CheckedChanged += new System.EventHandler(this.checkReconnect_CheckedChanged);
			// 
			// checkMapDefault
			// 
			this.checkMapDefault.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.checkMapDefault.Location = new System.Drawing.Point(16, 240);
			this.checkMapDefault.Name = "checkMapDefault";
			this.checkMapDefault.Size = new System.Drawing.Size(504, 16);
			this.checkMapDefault.TabIndex = 4;
			this.checkMapDefault.Text = "checkMapDefault";
			this.checkMapDefault.CheckedChanged += new System.EventHandler(this.checkMapDefault_CheckedChanged);
			// 
			// listAssets
			// 
			this.listAssets.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.listAssets.HideSelection = false;
			this.listAssets.Location = new System.Drawing.Point(16, 40);
			this.listAssets.Name = "listAssets";
			this.listAssets.Size = new System.Drawing.Size(512, 184);
			this.listAssets.SmallImageList = this.imageAssets;
			this.listAssets.TabIndex = 5;
			this.listAssets.View = System.Windows.Forms.View.List;
			this.listAssets.SelectedIndexChanged += new System.EventHandler(this.listAssets_SelectedIndexChanged);
			// 
			// imageAssets
			// 
			this.imageAssets.ImageSize = new System.Drawing.Size(16, 16);
			this.imageAssets.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageAssets.ImageStream")));
			this.imageAssets.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// NewMapCopyTestObjectsPageControl
			// 
			this.Controls.Add(this.listAssets);
			this.Controls.Add(this.checkMapDefault);
			this.Controls.Add(this.checkReconnect);
			this.Controls.Add(this.radioCopyTestObjects);
			this.Controls.Add(this.radioCreateEmptyMap);
			this.Name = "NewMapCopyTestObjectsPageControl";
			this.Size = new System.Drawing.Size(536, 256);
			this.ResumeLayout(false);

		}

		private void radioCreateEmptyMap_CheckedChanged(
			object sender, System.EventArgs e)
		{
			this.listAssets.Enabled = !this.radioCreateEmptyMap.Checked;
		}

		private void checkReconnect_CheckedChanged(object sender, System.EventArgs e)
		{
			useNewMap = this.checkReconnect.Checked;
		}

		public bool GetUseNewMap()
		{
			return useNewMap;
		}

		private void checkMapDefault_CheckedChanged(
			object sender, System.EventArgs e)
		{
			setMapAsDefault = this.checkMapDefault.Checked;
		}

		public bool GetMakeMapAsDefault()
		{
			return setMapAsDefault;
		}

		private void radioCopyTestObjects_CheckedChanged(
			object sender, System.EventArgs e)
		{
			// Selecting the first item and calling the handler directly sets the reconnect box for
			// that selection at once; an empty or disabled list just disables the box.
			this.listAssets.Enabled= this.radioCopyTestObjects.Checked;
			if (this.listAssets.Enabled && this.listAssets.Items.Count>0)
			{
				this.listAssets.Items[0].Selected=true;
				listAssets_SelectedIndexChanged(this.listAssets, e);
			}
			else
			{
				this.checkReconnect.Enabled = false;
			}
		}

		/// <summary>
		/// Enables reconnect when any selected item is tagged SCRIPT; otherwise disables it.
		/// </summary>
		private void listAssets_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			IEnumerator items  = this.listAssets.SelectedItems.GetEnumerator();
			items.Reset();
			while(items.MoveNext())
			{
				ListViewItem lvi=(ListViewItem)items.Current;
				if (((CopyTestObjectsAssetType) lvi.Tag)==CopyTestObjectsAssetType.SCRIPT)
				{
					this.checkReconnect.Enabled = true;
					return;
				}
			}
			checkReconnect.Enabled = false;
		}
	}

	/// <summary>
	/// Stored in each list item's Tag to tell scripts from shared maps.
	/// </summary>
	public enum CopyTestObjectsAssetType
	{
		SCRIPT=0,
		MAP
	}
}
