/*
 * Wizard page that lists the datastore's folders and scripts as a checkable tree and writes the
 * chosen datapool into the definition of each checked script. SetVisible builds the tree from the
 * file system, and the control reports check changes back through ValidatePage.
 * GetSelectedScriptsToAssoc copies checked script nodes into two parallel lists. Associate then
 * checks each script out, warns about scripts already tied to another dataset, and stores the
 * updated definitions. Image indexes double as node kinds, so a node's ImageIndex tells a script
 * from a folder or the root.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Rational.Test.Ft;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.VisualStudio.Cm;
using Rational.Test.Ft.VisualStudio.Dialogs;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Ui.WizardDialog;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Dp
{
	internal class DpAssociateScriptPage : WizardPage
	{
		private DpAssociateScriptPageControl pageControl;
		/// <summary>
		/// datastoreList and fileNameList are parallel: entry i of each belongs to the same
		/// selected script, and Add keeps them in step.
		/// </summary>
		private System.Collections.ArrayList datastoreList = new System.Collections.ArrayList();
		private System.Collections.ArrayList fileNameList = new System.Collections.ArrayList(); 
		private string datastore;
		private string datapoolFile;
		private bool isVisible;

		private DatastoreDefinition dd;
		
		/// <summary>
		/// These values are both image indexes into the control's image list and the node-kind
		/// markers tested in GetSelectedScriptsToAssoc.
		/// </summary>
		private const int PROJECT = 0;
		private const int FOLDER = 1;
		private const int SCRIPT = 2;

		private const string DESTINATION_NAME_ID = "Rational.Test.Ft.VisualStudio.Dp.AssociateScriptPage.destination";

		public DpAssociateScriptPage(string datastore, string datapoolFile) 
			: base()
		{
			pageControl = new DpAssociateScriptPageControl(this);	    
			base.SetControl(pageControl);
			// Trailing backslashes are removed so that Length + 1 below skips exactly one
			// separator; example: "C:\ds\" becomes "C:\ds", and "C:\ds\pools\a.dat" then becomes
			// "pools\a.dat".
			this.datastore = datastore.TrimEnd(new char[]{'\\'});
			// datapoolFile must begin with the datastore path followed by one separator; the result
			// is relative to the datastore.
			this.datapoolFile = datapoolFile.Substring(this.datastore.Length + 1);
			dd = DatastoreDefinition.Get(datastore);
		}

		public override void SetVisible(bool visible)
		{
			isVisible = visible;
			if (visible)
			{
				pageControl.SuspendLayout();
				base.SetImage(4);
				base.SetTitle(Message.Fmt("vs.dpassociatescriptpage.title"));
				base.SetDescription(Message.Fmt("vs.dpassociatescriptpage.desc"));
				pageControl.labelScripts.Text = Message.Fmt("vs.dpselectscripts.label");
				// Add tree view nodes
				int lastIndex = datastore.LastIndexOfAny(new char[]{'\\', '/'});
				string displayName;
				// The root shows only the last path segment, e.g. "C:\work\ds" becomes "ds"; a
				// path with no separator is shown whole.
				if (lastIndex != -1)
				{
					displayName = datastore.Substring(lastIndex + 1);
				}
				else
				{
					displayName = datastore;
				}
				TreeNode root = new TreeNode(displayName, PROJECT, PROJECT);
				root.Checked = false;				
				pageControl.treeViewScripts.Nodes.Add(root);		
				AddNodes(datastore, root.Nodes);
				// Run after the tree is filled so the checked list and the page's completeness
				// match the freshly built, all-unchecked tree.
				pageControl.AddToList();
				pageControl.ResumeLayout();								
			}			
		}

		/// <summary>
		/// Recursive walk: at each level it adds the subfolders first, each with its own subtree,
		/// then the script files, so folders precede scripts among siblings.
		/// </summary>
		private void AddNodes(string folder, TreeNodeCollection nodes)
		{
			DirectoryInfo dirInfo = new DirectoryInfo(folder);
			DirectoryInfo[] directories = dirInfo.GetDirectories();
			foreach (DirectoryInfo directory in directories)
			{
				// The path passed is relative to the datastore with separators trimmed, e.g.
				// "C:\ds\lib" gives "lib"; any non-empty result excludes the folder and everything
				// under it.
				if (FileManager.CheckForSpecialFolders(directory.FullName.Substring(datastore.Length).Trim(new Char[]{'\\', '/'})).Equals(""))
				{
					TreeNode node = new TreeNode(directory.Name, FOLDER, FOLDER);
					node.Checked = false;
					nodes.Add(node);
					AddNodes(directory.FullName, node.Nodes);
				}
			}
			
			FileInfo[] files = dirInfo.GetFiles();
			foreach (FileInfo file in files)
			{
				if (dd.IsScript(file))
				{
					AddNode(file, nodes, SCRIPT);
				}
			}
		}
				
		private void AddNode(FileInfo fileInfo, TreeNodeCollection nodes, int index)
		{
			// The node text drops the extension, while Tag keeps the full path so
			// GetSelectedScriptsToAssoc can rebuild a datastore-relative name.
			TreeNode node = new TreeNode(fileInfo.Name.Substring(0, fileInfo.Name.Length - fileInfo.Extension.Length), index, index);
			node.Checked = false;
			node.Tag = fileInfo.FullName;
			nodes.Add(node);
		}

		public override void PerformHelp() 
		{ 
			rational_ide.GetIDE().OpenHelp("dpassociatescriptpage.htm"); 
		}

		public void GetSelectedScriptsToAssoc()
		{
			TreeNode[] nodes = (TreeNode[]) pageControl.GetCheckedNodes().ToArray(typeof(TreeNode));
			foreach (TreeNode node in nodes)
			{
				// Only script nodes are taken; a checked folder or root counts only through the
				// children that checking it also checked.
				if (node.ImageIndex == SCRIPT)
				{
					String filename = (String) node.Tag;
					// Example: Tag "C:\ds\tests\Login.cs" becomes "tests\Login.cs".
					filename = filename.Substring(datastore.Length).Trim(new char[]{'\\'});
					this.Add(datastore, filename);
				}
			}
		}

		public string[] GetDatastores()
		{
			object[] objs = datastoreList.ToArray();
			string[] result = new string[objs.Length];
			for(int i=0; i < objs.Length; i++)
			{
				result[i] = ((string) objs[i]);
			}
			return result;
		}

		public string[] GetScripts()
		{
			object[] objs = fileNameList.ToArray();
			string[] result = new string[objs.Length];
			for(int i = 0; i < objs.Length; i++)
			{
				result[i] = ((string) objs[i]);
			}
			return result;
		}
		
		private void Add(string datastore, string filename)
		{
			filename = filename.TrimStart(new char[]{'\\'});
			// Duplicate filenames are ignored, so collecting twice adds nothing new; the datastore
			// is appended only together with a new filename.
			if (!fileNameList.Contains(filename))
			{
				fileNameList.Add(filename);
				datastoreList.Add(datastore);
			}
		}

		/// <summary>
		/// An empty checked list marks the page incomplete; a non-empty one marks it complete.
		/// </summary>
		public void ValidatePage()
		{
			SetErrorMessage(null);	
			System.Collections.ArrayList nodes = pageControl.GetCheckedNodes();
			if (nodes == null)
			{
				SetPageComplete(false);
				return;
			}
			if (nodes.Count == 0)
			{
				SetPageComplete(false);				
				return;
			}
			
			SetPageComplete(true);
			pageControl.treeViewScripts.Focus();
			return;
		}

        /// <summary>
        /// Works in two passes: the first checks out, loads and classifies every selected script,
        /// and the second stores them, so answering No to the warning leaves every definition
        /// unchanged.
        /// </summary>
        public bool Associate()
		{			
			object[] filenames = GetScripts();
			Object[] filenameObjs = filenames;
			System.Collections.ArrayList dpInUseList = new System.Collections.ArrayList(filenameObjs.Length);
			System.Collections.ArrayList newScriptsList = new System.Collections.ArrayList(filenameObjs.Length);

			//determine in advance if all checked out
			string testDatapoolFullFilename = new FileInfo(datastore + "\\" + datapoolFile).FullName;
            
			for (int i = 0; i < filenameObjs.Length; i++)
			{
                string fullFilename = datastore + "\\" + filenameObjs[i];
                
				// standard mechanism for requesting checkout
				CheckoutOnDemandAction cookedAction = new CheckoutOnDemandAction(fullFilename);
				cookedAction.run();

				// check if checked out 
				// ClearCase NO_SCC and MKS should always be checked out (if the file exists).
				// CheckoutOnDemandAction will actually tell us they were not checked out if that's the way IDE wants it
				if (cookedAction.IsCheckedOut())	
				{	
					// Reached only when checkout succeeded; otherwise the script is skipped with
					// no warning and is not updated.
					FileInfo scriptFileInfo = new FileInfo(fullFilename);	
					if (dd.IsScript(scriptFileInfo))
					{
						// Example: "C:\ds\tests\Login.cs" gives "\tests\Login.cs", and the suffix
						// is then stripped, keeping the leading separator.
						string testScript = fullFilename.Substring(datastore.Length);
						testScript = FileManager.StripFileSuffix(testScript);
					
						// Load script definition
						ScriptDefinition scriptDef = ScriptDefinition.Load(datastore, testScript);
						string scriptDpFile = scriptDef.GetDatasetName();
						// A script with no dataset, or with a shared one that resolves to this
						// datapool's full path, is added to the update list without a warning.
						if (scriptDpFile != null && !scriptDpFile.Equals(""))
						{
							// A private dataset is always reported, with a localized label in
							// place of a file name.
							if (scriptDef.IsPrivateDataset())
							{
                                scriptDpFile = Message.Fmt("scriptdefinition.local_datapool");//get string from resource
								string warning = testScript + "--" + scriptDpFile;
								dpInUseList.Add(warning);
							}
							else
							{
                                string scriptDpFullFilename = datastore + "\\" + scriptDpFile;
								if (!new FileInfo(scriptDpFullFilename).FullName.Equals(testDatapoolFullFilename))
								{
									string warning = testScript + "--" + scriptDpFile;
									dpInUseList.Add(warning);
								}
							}
						}
						// Every checked-out script is queued, including those named in the
						// warning, and all are rewritten if the user answers yes.
						newScriptsList.Add(scriptDef);
					}
				}
			}
			// Show DP in use warning
			if (dpInUseList.Count != 0)
			{
                string msg = Message.Fmt("vs.assocwithscriptpage.warning");
				if (!(new UIMessage().AskYesNoQuestion(msg, dpInUseList.ToArray())))
				{
					return false;
				}
            }

			// Stops at the first store failure and returns false; definitions stored before it
			// stay written.
			for (int i = 0; i < newScriptsList.Count; i++)
			{
				ScriptDefinition scriptDef = (ScriptDefinition) newScriptsList[i];
				scriptDef.SetDatasetName(datapoolFile);
				string scriptName = scriptDef.GetScriptName();
				try
				{
					ScriptDefinition.Store(scriptDef, datastore, scriptName);
				}
				catch (RationalTestException rtEx)
				{
					new UIMessage().ShowThrowableAsError(rtEx);
					return false;				
				}					
			}
			return true;
		}
	}
}
