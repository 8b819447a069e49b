/*
 * Holds the label and check-box tree for DpUpdateAssociateScriptPage and keeps a list of every
 * checked node, folders included, which the page reads through GetCheckedNodes. A user check on a
 * folder cascades to all its descendants. AddToList then rebuilds the list and asks the page to
 * revalidate.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace Rational.Test.Ft.VisualStudio.Dp
{
	/// <summary>
	/// Summary description for DpUpdateAssociateScriptPageControl.
	/// This is the GUI for DpUpdateAssociateScriptPage.
	/// </summary>
	internal class DpUpdateAssociateScriptPageControl : UserControl
	{
		/// <summary>
		/// Rebuilt from scratch by AddToList in tree order; GetCheckedNodes hands out this same
		/// instance, not a copy.
		/// </summary>
		private ArrayList list = new ArrayList();

		public Label labelScripts;

		public TreeView treeViewScripts;

		private DpUpdateAssociateScriptPage page;

		public System.Windows.Forms.ImageList imageAssets;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public DpUpdateAssociateScriptPageControl(DpUpdateAssociateScriptPage page)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.page = page;

			
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DpUpdateAssociateScriptPageControl));
			this.imageAssets = new System.Windows.Forms.ImageList(this.components);
			this.labelScripts = new System.Windows.Forms.Label();
			this.treeViewScripts = new System.Windows.Forms.TreeView();
			this.SuspendLayout();
			// 
			// imageAssets
			// 
			this.imageAssets.ImageSize = new System.Drawing.Size(16, 16);
			this.imageAssets.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageAssets.ImageStream")));
			this.imageAssets.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// labelScripts
			// 
			this.labelScripts.Location = new System.Drawing.Point(16, 16);
			this.labelScripts.Name = "labelScripts";
			this.labelScripts.Size = new System.Drawing.Size(496, 16);
			this.labelScripts.TabIndex = 0;
			// 
			// treeViewScripts
			// 
			this.treeViewScripts.CheckBoxes = true;
			this.treeViewScripts.ImageList = this.imageAssets;
			this.treeViewScripts.Location = new System.Drawing.Point(16, 48);
			this.treeViewScripts.Name = "treeViewScripts";
			this.treeViewScripts.Size = new System.Drawing.Size(504, 224);
			this.treeViewScripts.TabIndex = 1;
			this.treeViewScripts.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewScripts_AfterCheck);
			// 
			// DpUpdateAssociateScriptPageControl
			// 
			this.Controls.Add(this.labelScripts);
			this.Controls.Add(this.treeViewScripts);
			this.Name = "DpUpdateAssociateScriptPageControl";
			this.Size = new System.Drawing.Size(536, 288);
			this.ResumeLayout(false);

		}
		#endregion

		private void CheckAllChildNodes( TreeNode treeNode, bool nodeChecked ) 
		{
			foreach( TreeNode node in treeNode.Nodes ) 
			{
				node.Checked = nodeChecked;
				if (node.Nodes.Count > 0) 
				{
					this.CheckAllChildNodes(node, nodeChecked);
				}
			}
		}

		private void treeViewScripts_AfterCheck(object sender, TreeViewEventArgs e) 
		{
			// Checks set in code, including those made by CheckAllChildNodes, arrive with Action
			// Unknown and are ignored, so the cascade does not re-enter this handler for each
			// child.
			if (e.Action != TreeViewAction.Unknown) 
			{
				if(e.Node.Nodes.Count > 0) 
				{
					this.CheckAllChildNodes(e.Node, e.Node.Checked);
				}
				AddToList();
			}
		}

		public void AddToList()
		{
			list.Clear();
			AddToList(treeViewScripts.Nodes);
			page.ValidatePage();
		}
		private void AddToList(TreeNodeCollection nodes)
		{
			
			foreach (TreeNode tn in nodes)
			{
				if (tn.Checked)
				{
					list.Add(tn);
				}

				AddToList(tn.Nodes);
			}
		}


		public ArrayList GetCheckedNodes()
		{
			return list;
		}
	}
}
