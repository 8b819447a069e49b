/*
 * Checkable tree view for the associate page. Checking a node cascades to all its descendants.
 * After each user change, the control rebuilds a flat list of every checked node and asks the page
 * to revalidate. The page reads that list through GetCheckedNodes, so the list reflects the last
 * AddToList call.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Rational.Test.Ft.VisualStudio.Dp
{
	internal class DpAssociateScriptPageControl : System.Windows.Forms.UserControl
	{
		private DpAssociateScriptPage page;
		private System.Collections.ArrayList list = new System.Collections.ArrayList();
		public System.Windows.Forms.ImageList imageAssets;
		public System.Windows.Forms.Label labelScripts;
		public System.Windows.Forms.TreeView treeViewScripts;
		private System.ComponentModel.IContainer components;

		public DpAssociateScriptPageControl(DpAssociateScriptPage page)
		{
			InitializeComponent();
			this.page = page;
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DpAssociateScriptPageControl));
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
			// DpAssociateScriptPageControl
			// 
			this.Controls.Add(this.labelScripts);
			this.Controls.Add(this.treeViewScripts);
			this.Name = "DpAssociateScriptPageControl";
			this.Size = new System.Drawing.Size(536, 288);
			this.ResumeLayout(false);

		}

		private void CheckAllChildNodes(TreeNode treeNode, bool nodeChecked) 
		{
			foreach (TreeNode node in treeNode.Nodes) 
			{
				node.Checked = nodeChecked;
				if (node.Nodes.Count > 0) 
				{
					// If the current node has child nodes, call the CheckAllChildsNodes method recursively.
					this.CheckAllChildNodes(node, nodeChecked);
				}
			}
		}

		private void treeViewScripts_AfterCheck(object sender, TreeViewEventArgs e) 
		{
			// Unknown means the check was set by code, including by CheckAllChildNodes itself;
			// skipping it keeps each cascaded change from rerunning the cascade and the list
			// rebuild.
			if (e.Action != TreeViewAction.Unknown) 
			{
				if (e.Node.Nodes.Count > 0) 
				{
					/* Calls the CheckAllChildNodes method, passing in the current 
						Checked value of the TreeNode whose checked state changed. */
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

		/// <summary>
		/// Depth-first, so parents come before their children in the list; unchecked nodes are
		/// still searched for checked descendants.
		/// </summary>
		private void AddToList(System.Windows.Forms.TreeNodeCollection nodes)
		{
			foreach (System.Windows.Forms.TreeNode node in nodes)
			{
				if (node.Checked)
				{
					list.Add(node);
				}
				AddToList(node.Nodes);
			}			
		}

		public System.Collections.ArrayList GetCheckedNodes()
		{
			return list;
		}
	}
}
