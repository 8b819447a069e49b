using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Application;
using Rational.Test.Ft.Ui.WizardDialog;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.VisualStudio.Dialogs;

namespace Rational.Test.Ft.VisualStudio.DataTransfer
{
	/// <summary>
	/// Façade class for bringing up the wizard for exporting data into a data transfer file
	/// </summary>
	public class ExportAction
	{
		/// <summary>The RFT datastore from which files will be exported</summary>
		private readonly string datastore;

		/// <summary>Constructor</summary>
		/// <param name="datastore">The RFT project from which files will be exported</param>
		public ExportAction(string datastore)
		{
			this.datastore = datastore;
		}

		/// <summary>Bring up the export wizard</summary>
		public void Run()
		{
			// Create wizard
			ExportWizard wizard = new ExportWizard(datastore);

			// Create wizard dialog (the form container) with wizard
			WizardDialog dialog = new WizardDialog(wizard);

			// If the user canceled the dialog, just perform wizard clean-up
			if (dialog.ShowDialog() == DialogResult.Cancel)
			{
				// Cancelling skips PerformFinish, so nothing is exported and no destination is
				// saved to the preference store.
				wizard.PerformCancel();
				return;
			}

			// Otherwise, perform the finish action
			wizard.PerformFinish();
		}
	}

	/// <summary>
	/// Façade class for bringing up the wizard for importing data from a data transfer file
	/// </summary>
	public class ImportAction
	{
		/// <summary>The RFT DataStore into which files will be imported</summary>
		private readonly string datastore;

		/// <summary>Constructor</summary>
		/// <param name="datastore">The RFT DataStore into which files will be imported</param>
		public ImportAction(string datastore)
		{
			this.datastore = datastore;
		}

		/// <summary>Start the import process</summary>
		public void Run()
		{
			// Create wizard
			ImportWizard wizard = new ImportWizard(datastore);

			// Create wizard dialog (the form container) with wizard
			WizardDialog dialog = new WizardDialog(wizard);

			// If the user canceled the dialog, just perform wizard clean-up
			if (dialog.ShowDialog() == DialogResult.Cancel)
			{
				wizard.PerformCancel();
				return;
			}

			// Otherwise, perform the finish action
			wizard.PerformFinish();
		}
	}

	/// <summary>
	/// The wizard page for specifying the data transfer file for export
	/// </summary>
	public class ExportPage : WizardPage
	{
		/// <summary>The RFT datastore from which files will be exported</summary>
		private string datastore;
		/// <summary>The RFT logstore for the datastore from which files will be exported</summary>
		private string logstore;
		/// <summary>The control for this wizard page</summary>
		private ExportPageControl pageControl;
		/// <summary>Info about RFT file types for computing file types</summary>
		private DatastoreDefinition dd;
		/// <summary>File type of: map</summary>
		private const int MAP      = 0;
		/// <summary>File type of: script</summary>
		private const int SCRIPT   = 1;
		/// <summary>File type of: Folder</summary>
		private const int FOLDER   = 2;
		/// <summary>File type of: library</summary>
		private const int LIBRARY  = 3;
		/// <summary>File type of: datapool</summary>
		private const int DATAPOOL = 4;
		/// <summary>Resource ID for Log</summary>
		private const int LOG = 5;
		/// <summary>Resource ID for Logs</summary>
		private const int LOGS = 6;
		/// <summary>Name of the preference store setting for the destination file name</summary>
		private const string DESTINATION_NAME_ID = "Rational.Test.Ft.VisualStudio.DataTransfer.ExportPage.destination";
		/// <summary>The list of datastores from which the files will be retrieved</summary>
		private ArrayList	datastoreList = new ArrayList();
		/// <summary>The list of selected files for export</summary>
		private ArrayList	fileNameList = new ArrayList();

		/// <summary>Constructor</summary>
		/// <param name="datastore">The RFT datastore from which files will be exported</param>
		public ExportPage(string datastore)
		{
			// Strip the datastore of the trailing slashes
			this.datastore = datastore.TrimEnd(new char[] {'\\'});
			// Generate the default logstore name
			this.logstore  = this.datastore + "_logs";

			// Create page control
			pageControl	= new ExportPageControl(this);
			// The datastore was trimmed above, so relative names cut with
			// Substring(datastore.Length) start with a separator, which callers then trim away.
			SetControl(pageControl);

			// Create datastore definition to help compute datastore file types
			dd = DatastoreDefinition.Get(datastore);
		}

		/// <summary>Perform actions needed when the page is displayed/hidden</summary>
		/// <param name="visible">True, when the page is about to be shown; false, to hide</param>
		public override void SetVisible(bool visible)
		{
			//Check whether the page is about to appear
			if (visible)
			{
				// Refresh the UI on the page
				pageControl.SuspendLayout();
				// This runs each time the page is shown, and the order matters. Nodes are added
				// checked, then the destination is restored (setting Text raises TextChanged).
				// AddToList then collects the checked nodes and validates with both in place.
				SetImage(8);
				SetTitle(Rational.Test.Ft.Util.Message.Fmt("exportpage.title"));
				SetDescription(Rational.Test.Ft.Util.Message.Fmt("exportpage.description"));

				pageControl.labelSelectFiles.Text               = Rational.Test.Ft.Util.Message.Fmt("exportpage.selection_label");
				pageControl.labelSpecifyFileForExport.Text      = Rational.Test.Ft.Util.Message.Fmt("exportpage.destination_label");
				pageControl.buttonBrowse.Text                   = Rational.Test.Ft.Util.Message.Fmt("exportpage.browse");
				pageControl.fileDialogFilterName                = Rational.Test.Ft.Util.Message.Fmt("exportpage.filedialogfiltername");

				// Add the log subfolders to the tree
				AddLogs();

				// Add rest of the nodes to the tree
				AddNodes(datastore, pageControl.treeViewFiles.Nodes);

				// Restore the persistent values from the property store
				RestorePersistentValues();
				// A tree node was checked/unchecked, update the selection list
				pageControl.AddToList();
				// Resume layout
				pageControl.ResumeLayout();
			}
		}

		/// <summary>Add the log subfolders</summary>
		private void AddLogs()
		{
			// Create DirectoryInfo object to represent the logstore
			DirectoryInfo parent = new DirectoryInfo(logstore);

			// Check if the directory exists
			if (parent.Exists)
			{
				// Get list of subfolders
				DirectoryInfo[] subDirs = parent.GetDirectories();
				// Create a node for Logs
				TreeNode logs = new TreeNode(Rational.Test.Ft.Util.Message.Fmt("exportpage.logs"), LOGS, LOGS);
				// Add a "Logs" node to the tree
				pageControl.treeViewFiles.Nodes.Add(logs);
				// For each subfolder, create a tree node in the files tree
				foreach (DirectoryInfo subDir in subDirs)
				{
					// Create node for this subfolder
					TreeNode node = new TreeNode(subDir.Name, LOG, LOG);
					// Add this node to the logsNode
					logs.Nodes.Add(node);
					// Remember the full path of this subfolder
					node.Tag = subDir.FullName;
				}
			}
		}

		/// <summary>
		/// Recursive method to find files and folders under a given folder. This method also
		/// handles setting of check boxes for those files/folders.
		/// </summary>
		/// <param name="folder">Folder to start search in</param>
		/// <param name="nodes">Tree nodes found till now</param>
		private void AddNodes(string folder, TreeNodeCollection nodes)
		{
			// Create DirectoryInfo object to represent this path
			DirectoryInfo	parent   = new DirectoryInfo(folder);
			// Traverse each sub-dir
			DirectoryInfo[]	subDirs = parent.GetDirectories();
			foreach (DirectoryInfo subDir in subDirs)
			{
				// Create a node for this sub-dir
				if (FileManager.CheckForSpecialFolders(subDir.FullName.Substring(datastore.Length).Trim(new char[]{'\\', '/'})).Equals(""))
				{
					// Only folders for which CheckForSpecialFolders returns an empty string get a
					// node; any other result hides the folder and everything below it. The check
					// takes the path relative to the datastore.
					TreeNode node = new TreeNode(subDir.Name, FOLDER, FOLDER);
					// Initially folder is check-marked
					node.Checked = true;
					// Add this node to the list of nodes for this directory
					nodes.Add(node);
					// Search recursive in this sub-dir
					AddNodes(subDir.FullName, node.Nodes);
				}
			}
			// Get files in this dir
			FileInfo[] subFiles = parent.GetFiles();
			// Only the first matching test applies. A file that is none of the four kinds gets no
			// node and cannot be chosen here.
			foreach (FileInfo subFile in subFiles)
			{
				// Check if this is a script, map, datapool or library file and add it
				if (dd.IsScript(subFile))
				{
					AddNode(subFile, nodes, SCRIPT);
				}
				else if (dd.IsMap(subFile))
				{
					AddNode(subFile, nodes, MAP);
				}
				else if (dd.IsLibrary(subFile))
				{
					AddNode(subFile, nodes, LIBRARY);
				}
				else if (dd.IsDatapool(subFile))
				{
					AddNode(subFile, nodes, DATAPOOL);
				}
			}
		}

		/// <summary>Add a new tree node with the given file information to the node list</summary>
		/// <param name="fileInfo">The information about the file to add</param>
		/// <param name="nodes">The list of tree nodes into which to add the new node</param>
		/// <param name="index">The index of the image to use for this node</param>
		private void AddNode(FileInfo fileInfo, TreeNodeCollection nodes, int index)
		{
			// Create new tree node with subfolder name
			TreeNode node = new TreeNode(fileInfo.Name.Substring(0, fileInfo.Name.Length - fileInfo.Extension.Length), index, index);
			// Check this node
			node.Checked = true;
			// Remember the file full name with the node
			node.Tag     = fileInfo.FullName;
			// Add the node to the node list
			nodes.Add(node);
		}

		/// <summary>Overridden to open help to the "Export page" topic</summary>
		public override void PerformHelp()
		{
			// Open help to the relevant topic
			rational_ide.GetIDE().OpenHelp("ExportPage.htm");
		}

		/// <summary>Retrieve destination name from the control</summary>
		/// <returns>The destination for the files</returns>
		public string GetDestinationValue()
		{
			// Get data transfer file suffix
			string fileExtension = "." + FileManager.GetFileSuffix(10);

			// Get file name value
			string destination = pageControl.GetDestinationText().Trim();
			// An empty destination is returned unchanged. Otherwise the suffix is appended unless
			// the name already ends with it in any letter case. Reading the destination also
			// refreshes the file lists through GetSelectedElementsToExport.
			if (destination.Length > 0)
			{
				// Add the extension if needed
				if (!destination.ToLower().EndsWith(fileExtension.ToLower())) {destination = destination + fileExtension;}
			}
			// Refresh the selected elements
			GetSelectedElementsToExport();
			// Return value found
			return destination;
		}

		/// <summary>Get the selected elements to export</summary>
		public void GetSelectedElementsToExport()
		{
			// This is the list from the last AddToList pass. It holds every checked node at any
			// depth, not only top-level ones.
			object[] selectedNodes = pageControl.GetCheckedNodes().ToArray();
			// Import every checked file
			foreach (TreeNode node in selectedNodes)
			{
				// Check the type of element
				switch(node.ImageIndex)
				{
					// Inside the switch, continue moves on to the next node. The Logs node carries
					// no path; its checked subfolders are in the list as LOG nodes of their own.
					case LOGS: // Ignore child nodes if logs folder is checked for import
						continue;
					case MAP:
						// Tag holds the full path. With datastore "C:\proj" (trailing backslashes
						// removed in the constructor), "C:\proj\sub\x" gives "\sub\x", trimmed to
						// "sub\x". The path must start with the datastore.
						string mapFullName = ((string) node.Tag);
						// Get the filename relative to the datastore
						string mapRelativeName = mapFullName.Substring(datastore.Length).Trim(new char[] {'\\'});
						// Add the map file
						Add(datastore, mapRelativeName);
						break;
					// A folder adds nothing itself; its checked files are separate entries in the
					// list.
					case FOLDER:
						break;
					case LIBRARY:
						string libFullName = ((string) node.Tag);
						// Get the filename relative to the datastore
						string libRelativeName = libFullName.Substring(datastore.Length).Trim(new char[] {'\\'});
						// Add the library file
						Add(datastore, libRelativeName);
						break;
					case DATAPOOL:
						// A datapool always travels with its metadata file, named by
						// GetDatasetMetadataName.
						string datFullName = ((string) node.Tag);
						// Get the filename relative to the datastore
						string datRelativeName = datFullName.Substring(datastore.Length).Trim(new char[] {'\\'});
						// Add the dataset file
						Add(datastore, datRelativeName);
						// Add the dataset metadata file
						Add(datastore, GetDatasetMetadataName(datRelativeName));
						break;
					// Besides the script itself, this adds its assets and any shared map or
					// datapool it uses. AddScriptAssets drops the last three characters (the
					// length of ".vb") and turns separators into dots, e.g. "sub\a.vb" becomes
					// "sub.a". So the relative name must end in a three-character extension.
					case SCRIPT:
						string scriptFullName = ((string) node.Tag);
						// Get the filename relative to the datastore
						string scriptRelativeName = scriptFullName.Substring(datastore.Length).Trim(new char[] {'\\'});
						// Add the script file
						Add(datastore, scriptRelativeName);
						// Add the assets used by this script
						AddScriptAssets(scriptRelativeName);
						break;
					// Files directly in the log subfolder are made relative to the logstore, not
					// the datastore, and are paired with the logstore in datastoreList.
					// DirectoryInfo.GetFiles is not recursive, so nested folders are not included.
					case LOG:
						DirectoryInfo dirToExport = new DirectoryInfo((string) node.Tag);
						foreach (FileInfo fileToExport in dirToExport.GetFiles())
						{
							// Get the full name of each file
							string logFullName     = fileToExport.FullName;
							// Get the relative name of the file
							string logRelativeName = logFullName.Substring(logstore.Length).Trim(new char[] {'\\'});
							// Add the log file
							Add(logstore, logRelativeName);
						}
						break;
				}
			}
		}

		/// <summary>Get the list of permitted datastores</summary>
		/// <returns>The list of permitted datastores</returns>
		public string[] GetDatastores()
		{
			// Convert the ArrayList to a string array
			object[]	source = datastoreList.ToArray();
			// Order is kept, so this lines up index for index with GetFiles.
			string[]	target = new string[source.Length];
			for(int index = 0; index < source.Length; index++) {target[index] = (string) source[index];}
			return target;
		}

		/// <summary>Get the list of permitted files</summary>
		/// <returns>The list of permitted relative files</returns>
		public string[] GetFiles()
		{
			// Convert the ArrayList to a string array
			object[]	source = fileNameList.ToArray();
			string[]	target = new string[source.Length];
			for(int index = 0; index < source.Length; index++) {target[index] = (string) source[index];}
			return target;
		}

		/// <summary>Add a file name to the list</summary>
		/// <param name="datastore">The datastore for this file</param>
		/// <param name="filename">The name of a file to add</param>
		private void Add(string datastore, string filename)
		{
			// Remove all control chars (at the left side); either separator gives the same name
			filename = filename.Replace('/', '\\').TrimStart(new char[] {'\\'});
			// Check if the file is already in the list, no duplicates allowed
			if (!fileNameList.Contains(filename))
			{
				// fileNameList and datastoreList only grow here, and always together, so index i
				// of GetFiles pairs with index i of GetDatastores. The Contains test makes
				// repeated passes harmless: every GetDestinationValue call walks the selection
				// again, and PerformFinish reaches it twice (once through SavePersistentValues).
				fileNameList.Add(filename);
				datastoreList.Add(datastore);
			}
		}



		/// <summary>Add the assets belonging to the script to the list of files selected for export</summary>
		/// <param name="scriptfile">The path of the script file for which to add assets</param>
		private void AddScriptAssets(string scriptfile)
		{
			// Make the script file name dot delimited
			string script = scriptfile.Substring(0, scriptfile.Length - ".vb".Length).Replace("\\", ".").Trim(new char[] {'.'});
			// Create a script definition to get the assets
			ScriptDefinition scriptDef = ScriptDefinition.Load(datastore, script);
			// Get list of relative file names for all script assets
			string[] scriptAssets = scriptDef.GetScriptAssets(true);
			// Add elements of the assets into import/export selection list
			for (int index=0; index < scriptAssets.Length; index++)
			{
				Add(datastore, scriptAssets[index]);
			}
			// Check if the map used by this script is a shared (not private) map and add it
			if (!scriptDef.IsPrivateMap())
			{
				// The map is added here only when it is shared.
				Add(datastore, scriptDef.GetMapName());
			}
			// Check if the data pool used by this script is a shared (not private) data pool and add it
			if (scriptDef.GetDatasetName() != null && !scriptDef.IsPrivateDataset())
			{
				// A null dataset name means the script uses no datapool. A shared datapool is
				// added together with its metadata file.
				Add(datastore, scriptDef.GetDatasetName());
				Add(datastore, GetDatasetMetadataName(scriptDef.GetDatasetName()));
			}
		}

		/// <summary>Get the dataset metadata file for the given dataset</summary>
		/// <param name="dataset">The dataset file for which to generate the metadata file name</param>
		/// <returns>The path of the dataset metadata file (always dot extended)</returns>
		/// <remarks>
		/// <para>
		///		Sub classes should override this method to provide the correct algorithm for retrieving the dataset metadata file name from the path of the data set file
		///	</para>
		/// </remarks>
		public virtual string GetDatasetMetadataName(string dataset)
		{
			// Example: "data\pool" gives "data\pool.metadata". Export adds this name beside every
			// datapool, so an override changes which companion file is packed.
			return dataset + ".metadata";
		}

		/// <summary>Save the export destination to the preferences store</summary>
		public void SavePersistentValues()
		{
			// Get the preference store
			PreferenceStore p	= PreferenceStore.GetPreferenceStore();
			// Write value to preference store
			p.SetValue(DESTINATION_NAME_ID, GetDestinationValue());
		}

		/// <summary>Validate the selection and the export destination.</summary>
		/// <param name="destinationText">The text in the destination field</param>
		public void ValidatePage(string destinationText)
		{
			// Clear any previous error messages
			SetErrorMessage(null);
			// On these early returns the page is incomplete but no error message is set. With no
			// destination, focus also moves to the name field.
			ArrayList selectedNodes = pageControl.GetCheckedNodes();
			if (selectedNodes == null)
			{
				SetPageComplete(false);
				return;
			}
			if (selectedNodes.Count == 0)
			{
				SetPageComplete(false);
				return;
			}
			if (destinationText == null)
			{
				SetPageComplete(false);
				pageControl.exportNameField.Focus();
				return;
			}
			if (destinationText.Equals(""))
			{
				SetPageComplete(false);
				pageControl.exportNameField.Focus();
				return;
			}

			try
			{
				// Under .NET Framework, Path.IsPathRooted throws ArgumentException for invalid
				// path characters. The catch reports that as the same invalid-path message, and a
				// relative path is refused as well.
				if (!Path.IsPathRooted(destinationText))
				{
					SetErrorMessage(Rational.Test.Ft.Util.Message.Fmt("exportpage.export_destination_invalid_path"));
					pageControl.exportNameField.Focus();
					return;
				}
			}
			catch
			{
				SetErrorMessage(Rational.Test.Ft.Util.Message.Fmt("exportpage.export_destination_invalid_path"));
				pageControl.exportNameField.Focus();
				return;
			}

			// If the target is a directory or it is a read-only file, then show an error message
			// and return false
			if (!EnsureTargetFileIsValid(destinationText))
			{
				SetErrorMessage(Rational.Test.Ft.Util.Message.Fmt("exportpage.export_destination_cannot_write"));
				pageControl.exportNameField.Focus();
				return;
			}
			SetPageComplete(true);
			pageControl.exportNameField.Focus();
			return;
		}

		/// <summary>
		/// This method tests whether or not the given target file name is valid for this
		/// page or not. 
		/// </summary>
		/// <param name="targetFileName">Name of the target file for the export.</param>
		/// <returns>false if the tareget file name is invalid (if it is either a read-only
		///		file or a directory name</returns>
		protected bool EnsureTargetFileIsValid(string targetFileName)
		{
			// If the name is a directory, return false
			if (Directory.Exists(targetFileName))
			{
				return false;
			}
			// If the file exists but is read-only, return false
			if (File.Exists(targetFileName))
			{
				// FileMode.Open is used only after File.Exists, so this check never creates the
				// file. Opening a read-only file, or one another process holds, for writing
				// throws, and the catch turns that into false.
				try
				{
					FileStream fs = new FileStream(targetFileName, FileMode.Open, FileAccess.Write);
					// If the file cannot be written to, return false
					if (!fs.CanWrite)
					{
						fs.Close();
						return false;
					}
					fs.Close();
				}
				catch (Exception)
				{
					// If any exception while writing to file, let this method return false
					return false;
				}
			}
			// Return true in all other cases
			return true;
		}

		/// <summary>Restore values from preference store</summary>
		protected void RestorePersistentValues()
		{
			// Get the preference store
			PreferenceStore p = PreferenceStore.GetPreferenceStore();
			// Set the default folder name
			pageControl.exportNameField.Text = p.GetString(DESTINATION_NAME_ID);
		}
	}

	/// <summary>
	/// Tree section for the select file page
	/// </summary>
	/// <remarks>
	/// Internal implementation class of ExportWizard. Should not be referenced directly by clients.
	/// </remarks>
	internal class ExportPageControl : UserControl
	{
		/// <summary>The image list used by the tree selection control</summary>
		public System.Windows.Forms.ImageList imageAssets;
		/// <summary>Text for Export filename field</summary>
		public System.Windows.Forms.Label labelSpecifyFileForExport;
		/// <summary>Text for list of checkboxes for import</summary>
		public System.Windows.Forms.Label labelSelectFiles;
		/// <summary>The filename field including browse button</summary>
		public System.Windows.Forms.Button buttonBrowse;
		/// <summary>The selection tree control</summary>
		public System.Windows.Forms.TreeView treeViewFiles;
		/// <summary>Text control for dataset filename</summary>
		public System.Windows.Forms.TextBox exportNameField;
		/// <summary>Internal text buffer for name of dataset file to use</summary>
		private string destinationText;
		/// <summary>Filter string for file chooser dialogue - extension for files</summary>
		public string fileDialogFilterName;

		/// <summary>The parent/owner of this page</summary>
		private ExportPage page;

		/// <summary>The list of check boxes that are currently checked</summary>
		private ArrayList list = new ArrayList();

		/// <summary>The IDE specific container</summary>
		private System.ComponentModel.IContainer	components;

		/// <summary>Constructor</summary>
		/// <param name="page">The parent wizard page of this page</param>
		public ExportPageControl(ExportPage page)
			: base()
		{
			// Set up controls
			InitializeComponent();
			// Remember my owner
			this.page	= page;
		}

		/// <summary>Done by the designer</summary>
		private void InitializeComponent()
		{
			// The IDE specific container for all embedded components
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ExportPageControl));
			this.imageAssets = new System.Windows.Forms.ImageList(this.components);
			this.labelSelectFiles = new System.Windows.Forms.Label();
			this.treeViewFiles = new System.Windows.Forms.TreeView();
			this.labelSpecifyFileForExport = new System.Windows.Forms.Label();
			this.exportNameField = new System.Windows.Forms.TextBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// imageAssets
			// 
			this.imageAssets.ImageSize = new System.Drawing.Size(16, 16);
			this.imageAssets.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageAssets.ImageStream")));
			this.imageAssets.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// labelSelectFiles
			// 
			this.labelSelectFiles.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSelectFiles.Location = new System.Drawing.Point(8, 8);
			this.labelSelectFiles.Name = "labelSelectFiles";
			this.labelSelectFiles.Size = new System.Drawing.Size(488, 16);
			this.labelSelectFiles.TabIndex = 0;
			this.labelSelectFiles.Text = "labelSelectFiles";
			// 
			// treeViewFiles
			// 
			this.treeViewFiles.CheckBoxes = true;
			this.treeViewFiles.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.treeViewFiles.ImageList = this.imageAssets;
			this.treeViewFiles.Location = new System.Drawing.Point(8, 32);
			this.treeViewFiles.Name = "treeViewFiles";
			this.treeViewFiles.Size = new System.Drawing.Size(520, 160);
			this.treeViewFiles.TabIndex = 1;
			this.treeViewFiles.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewFiles_AfterCheck);
			// 
			// labelSpecifyFileForExport
			// 
			this.labelSpecifyFileForExport.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSpecifyFileForExport.Location = new System.Drawing.Point(8, 200);
			this.labelSpecifyFileForExport.Name = "labelSpecifyFileForExport";
			this.labelSpecifyFileForExport.Size = new System.Drawing.Size(512, 16);
			this.labelSpecifyFileForExport.TabIndex = 2;
			this.labelSpecifyFileForExport.Text = "labelSpecifyFileForExport";
			// 
			// exportNameField
			// 
			this.exportNameField.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.exportNameField.Location = new System.Drawing.Point(16, 224);
			this.exportNameField.Name = "exportNameField";
			this.exportNameField.Size = new System.Drawing.Size(392, 21);
			this.exportNameField.TabIndex = 3;
			this.exportNameField.Text = "";
			this.exportNameField.TextChanged += new System.EventHandler(this.exportNameField_TextChanged);
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonBrowse.Location = new System.Drawing.Point(432, 224);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(88, 24);
			this.buttonBrowse.TabIndex = 4;
			this.buttonBrowse.Text = "buttonBrowse";
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// ExportPageControl
			// 
			this.Controls.Add(this.buttonBrowse);
			this.Controls.Add(this.exportNameField);
			this.Controls.Add(this.labelSpecifyFileForExport);
			this.Controls.Add(this.treeViewFiles);
			this.Controls.Add(this.labelSelectFiles);
			this.Name = "ExportPageControl";
			this.Size = new System.Drawing.Size(536, 256);
			this.ResumeLayout(false);

		}

		/// <summary>Event handler for when the "Browse" button is clicked</summary>
		/// <param name="sender">The object that raised the event</param>
		/// <param name="e">The event argument</param>
		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog diag = new SaveFileDialog();
			diag.Filter = fileDialogFilterName + " (*.rftvdtr)|*.rftvdtr";
			diag.FilterIndex = 1;
			diag.RestoreDirectory = true;
			if (diag.ShowDialog() == DialogResult.OK)
			{
				// Setting Text raises TextChanged, which already stores the text and validates;
				// ValidatePage then runs once more with the same name.
				this.exportNameField.Text = diag.FileName;
				page.ValidatePage(diag.FileName);
			}
		}

		/// <summary>Get text for the file to be exported</summary>
		/// <returns>The contents of the file name text buffer</returns>
		public string GetDestinationText()
		{
			// Only exportNameField_TextChanged sets this, so it is null until the field's text
			// first changes.
			return destinationText;
		}

		/// <summary>Check or uncheck all child nodes of the given tree node</summary>
		/// <param name="treeNode">The node to check/uncheck the children of</param>
		/// <param name="nodeChecked">true to check the node, false to uncheck</param>
		private void CheckAllChildNodes(TreeNode treeNode, bool nodeChecked)
		{
			// These assignments raise AfterCheck with an Unknown action, which the handler
			// ignores.
			foreach (TreeNode node in treeNode.Nodes)
			{
				node.Checked = nodeChecked;
				if (node.Nodes.Count > 0)
				{
					// Recursive call for children of this node
					this.CheckAllChildNodes(node, nodeChecked);
				}
			}
		}

		/// <summary>Event handler for when a node in the files tree is checked or unchecked</summary>
		/// <param name="sender">The object that raised the event</param>
		/// <param name="e">The event argument (containing the node that was checked/unchecked)</param>
		private void treeViewFiles_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Setting Checked from code, as CheckAllChildNodes does, raises AfterCheck with
			// TreeViewAction.Unknown. Skipping those events keeps the cascade from running again
			// for each child and keeps the list from being rebuilt once per node. The user's own
			// click rebuilds it once.
			if (e.Action != TreeViewAction.Unknown)
			{
				if (e.Node.Nodes.Count > 0)
				{
					this.CheckAllChildNodes(e.Node, e.Node.Checked);
				}
				AddToList();
			}
		}

		/// <summary>
		/// Add elements to the current selection list. The elements are added if they are
		/// checked for inclusion/exclusion of a check box.
		/// </summary>
		public void AddToList()
		{
			// The list is rebuilt from the whole tree on every change, then the page is validated
			// again.
			list.Clear();
			AddToList(treeViewFiles.Nodes);
			page.ValidatePage(this.destinationText);
		}

		/// <summary>
		/// A recursive method to add elements to the current selection list. The elements are added if they are
		/// checked for inclusion/exclusion of a check box.
		/// </summary>
		/// <param name="nodes">A list of nodes that should be traversed for adding elements
		/// to the current selection</param>
		private void AddToList(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Checked)
				{
					list.Add(node);
				}
				// The recursion goes on below unchecked nodes, so a checked file inside an
				// unchecked folder is still selected.
				AddToList(node.Nodes);
			}
		}

		/// <summary>Event handler for when the filename text has changed</summary>
		/// <param name="sender">The object that raised the event</param>
		/// <param name="e">The event argument</param>
		private void exportNameField_TextChanged(object sender, System.EventArgs e)
		{
			this.destinationText = exportNameField.Text;
			page.ValidatePage(this.destinationText);
		}

		/// <summary>Get the list of checked nodes in the tree</summary>
		/// <returns>The list of nodes in the files tree that have been checked</returns>
		public ArrayList GetCheckedNodes()
		{
			// Returns the live list, not a copy; the next AddToList clears and refills it.
			return list;
		}
	}

	/// <summary>
	/// The wizard for datastore export data
	/// </summary>
	/// <remarks>
	/// <para>This wizard is comprised of a single page. The user must choose a data transfer file and
	/// the datastore files to export. If no files are selected, the export is refused.</para>
	/// </remarks>
	public class ExportWizard : Wizard
	{
		/// <summary>The main page of this wizard</summary>
		private ExportPage mainPage;
		/// <summary>The datstore from which files will be exported</summary>
		private string datastore;

		/// <summary>Constructor</summary>
		/// <param name="datastore">The datstore from which files will be exported</param>
		public ExportWizard(string datastore)
		{
			this.datastore = datastore;
		}

		/// <summary>Add the page(s) to this wizard</summary>
		/// <remarks>
		/// <para>Called by framework to add the pages to this wizard during initialization.</para>
		/// </remarks>
		public override void AddPages()
		{
			// Add the main page, since it is this simple wizard's only page
			mainPage = new ExportPage(datastore);
			// The page is created here rather than in the constructor, so PerformFinish depends on
			// AddPages having run first.
			AddPage(mainPage);
		}

		/// <summary>Called by the framework when the user clicks on the "Finish" button</summary>
		/// <returns>true to indicate the wizard accepted the finish action</returns>
		public override bool PerformFinish()
		{
			// Save the main page's value to the preference store
			mainPage.SavePersistentValues();
			// Get the main page's export destination value
			string file = mainPage.GetDestinationValue();
			// Get datastores and files to export
			string[] datastores = mainPage.GetDatastores();
			string[] files = mainPage.GetFiles();
			UIMessage messageBox = new UIMessage();
			// An empty selection is refused before SetOperationStarted, so there is no started
			// operation to complete on this path.
			if (files.Length == 0)
			{
				messageBox.ShowError(Rational.Test.Ft.Util.Message.Fmt("exportoperation.nothing_to_export"));
				return false;
			}

			// Tell the IDE that an operation has started
			rational_ide.GetIDE().SetOperationStarted();
			// SetOperationCompleted is called on both the failure and the success path.
			try
			{
				// Call the datastore manager to export files to file
				FtClientManager.GetClient(datastore, false).ExportFiles(datastores, files, file);
			}
			catch (Exception exception)
			{
				// If any exception occurs, show error & return false
				rational_ide.GetIDE().SetOperationCompleted();
				messageBox.ShowThrowableAsErrorDetail(Rational.Test.Ft.Util.Message.Fmt("exportoperation.write_failed"), exception);
				return false;
			}
			rational_ide.GetIDE().SetOperationCompleted();
			return true;
		}
	}
}
