/*
 * A user control that lists assets and holds a reconnect check box. The check box starts disabled.
 * It is enabled only while at least one selected list item is tagged as a script, and its checked
 * state is copied into a flag that GetUseMap returns.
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
	using Rational.Test.Ft.VisualStudio.Dialogs;
	using Rational.Test.Ft.Services;
	using Rational.Test.Ft.Script;
	using Rational.Test.Ft.Script.Impl;

	internal class MergeMapSelectPageControl :System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ImageList imageAssets;
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.CheckBox checkReconnect;
		public System.Windows.Forms.ListView listAssets;
		private bool useMap;

		public MergeMapSelectPageControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MergeMapSelectPageControl));
			this.imageAssets = new System.Windows.Forms.ImageList(this.components);
			this.listAssets = new System.Windows.Forms.ListView();
			this.checkReconnect = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// imageAssets
			// 
			this.imageAssets.ImageSize = new System.Drawing.Size(16, 16);
			this.imageAssets.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageAssets.ImageStream")));
			this.imageAssets.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// listAssets
			// 
			this.listAssets.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.listAssets.Location = new System.Drawing.Point(0, 0);
			this.listAssets.Name = "listAssets";
			this.listAssets.Size = new System.Drawing.Size(528, 224);
			this.listAssets.SmallImageList = this.imageAssets;
			this.listAssets.TabIndex = 5;
			this.listAssets.View = System.Windows.Forms.View.List;
			this.listAssets.SelectedIndexChanged += new System.EventHandler(this.listAssets_SelectedIndexChanged);
			// 
			// checkReconnect
			// 
			this.checkReconnect.Enabled = false;
			this.checkReconnect.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.checkReconnect.Location = new System.Drawing.Point(12, 232);
			this.checkReconnect.Name = "checkReconnect";
			this.checkReconnect.Size = new System.Drawing.Size(512, 16);
			this.checkReconnect.TabIndex = 6;
			this.checkReconnect.Text = "checkReconnect";
			this.checkReconnect.CheckedChanged += new System.EventHandler(this.checkReconnect_CheckedChanged);
			// 
			// MergeMapSelectPageControl
			// 
			this.Controls.Add(this.checkReconnect);
			this.Controls.Add(this.listAssets);
			this.Name = "MergeMapSelectPageControl";
			this.Size = new System.Drawing.Size(536, 256);
			this.ResumeLayout(false);

		}
		private void checkReconnect_CheckedChanged(object sender, System.EventArgs e)
		{
			// Disabling the box does not change this flag, so a value checked earlier is still
			// returned by GetUseMap.
			useMap= this.checkReconnect.Checked;
		}

		public bool GetUseMap()
		{
			return this.useMap;
		}

		/// <summary>
		/// One selected item tagged SCRIPT is enough to enable reconnecting; a selection of only
		/// MAP items, or no selection, disables the box. Each item is expected to carry a
		/// CopyTestObjectsAssetType tag for the cast.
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
			this.checkReconnect.Enabled = false;
		}
	}
}
