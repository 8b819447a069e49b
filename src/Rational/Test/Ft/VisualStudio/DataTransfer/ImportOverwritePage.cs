using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using Rational.Test.Ft.Util;
using Rational.Test.Ft.Ui.WizardDialog;
using Rational.Test.Ft.VisualStudio.Dialogs;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Application;

namespace Rational.Test.Ft.VisualStudio.DataTransfer
{
	/// <summary>
	/// This wizard page provides the user with a list of items from which to select those
	/// which will be overwritten during datastore import.
	/// </summary>
	/// <remarks>
	/// <para>This wizard page contains a multi-select list from which the user should select
	/// the files to overwrite during import. The files are represented in their "logical" form
	/// (i.e., as script names, library names, map names, etc.); the actual files paths are
	/// computed when the user modifications are required to the file system</para>
	/// </remarks>
	public class ImportOverwritePage : WizardPage
	{
		/// <summary>Name of the datastore into which files will be imported</summary>
		private string datastore;
		/// <summary>The control for this page</summary>
		private ImportOverwritePageControl pageControl;
		/// <summary>The main import wizard page</summary>
		private ImportPage mainPage;
		/// <summary>File type of: map</summary>
		private const int MAP		= 0;
		/// <summary>File type of: script</summary>
		private const int SCRIPT	= 1;
		/// <summary>File type of: library</summary>
		private const int LIBRARY	= 2;
		/// <summary>File type of: datapool</summary>
		private const int DATAPOOL	= 3;
		/// <summary>File type of: log</summary>
		private const int LOG		= 4;
		/// <summary>Visibility flag</summary>
		private bool fVisible = false;
		/// <summary>The list of files selected for overwrite on import</summary>
		private ArrayList selectedFiles;
		/// <summary>Map of list items to file infos</summary>
		private System.Collections.Hashtable m_fileTable;

		/// <summary>
		/// Whether a path lies in the datastore's log store, the "_logs" folder beside it, with
		/// either separator.
		/// </summary>
		internal static bool IsInLogStore(string path, string datastore)
		{
			return path.Replace('/', '\\').StartsWith((datastore + "_logs\\").Replace('/', '\\'));
		}

		/// <summary>Constructor</summary>
		/// <param name="datastore">Name of the datastore into which files will be imported</param>
		public ImportOverwritePage(string datastore, ImportPage mainPage)
		{
			this.datastore = datastore;
			this.mainPage = mainPage;
			// Create page control
			pageControl = new ImportOverwritePageControl();
			SetControl(pageControl);
		}

		/// <summary>Perform actions needed when the page is displayed/hidden</summary>
		/// <param name="visible">true to display the page, false to hide it</param>
		public override void SetVisible(bool visible)
		{
			// Recorded on every call, shown or hidden, for IsVisible.
			fVisible = visible;
			//Check whether the page is about to appear
			if (visible)
			{
				// The control stays hidden when nothing in the transfer file matches an existing
				// file; it is shown only after the list is filled.
				pageControl.Visible = false;
				mainPage.SetPageComplete(true);

				string fileName = mainPage.GetImportFileName();
				string[] matches = FtClientManager.GetClient(datastore, false).GetMatchingDataTransferFiles(datastore, fileName);
				
				bool filesExist = (matches != null && matches.Length > 0);
				if (filesExist)
				{
					// Refresh the UI on the page
					pageControl.SuspendLayout();
					SetImage(7);
					SetTitle(Rational.Test.Ft.Util.Message.Fmt("vs.importoverwritepage.title"));
					SetDescription(Rational.Test.Ft.Util.Message.Fmt("vs.importoverwritepage.description"));
					
					pageControl.buttonSelectAll.Text    = Rational.Test.Ft.Util.Message.Fmt("vs.importoverwritepage.select_all_title");
					pageControl.buttonDeselectAll.Text  = Rational.Test.Ft.Util.Message.Fmt("vs.importoverwritepage.deselect_all_title");
					
					pageControl.listViewFiles.Clear();
					
					DatastoreDefinition dd = DatastoreDefinition.Get(datastore);
					m_fileTable = new Hashtable();
					for (int i = 0; i < matches.Length; i++)
					{
						ListViewItem item = new ListViewItem(matches[i]);
						item.Tag = matches[i];
						FileInfo fi = new FileInfo(matches[i]);
						// Example: with datastore "C:\proj", "C:\proj\sub\x" gives "sub\x". Each
						// match must start with the datastore path.
						string relative = matches[i].Substring(datastore.Length).Replace('/', '\\').TrimStart(new char[] { '\\' });
						// Ignore files from local resources dir -- they are never imported
						if (relative.StartsWith(FileManager.GetFileDataStoreLocation(3) + "\\"))
						{
							continue;
						}
						
						if (dd.IsScript(fi))
						{
							// Scripts are listed by dotted name without extension, e.g.
							// "C:\proj\sub\a.vb" becomes "sub.a".
							string rel_no_ext = fi.FullName.Substring(datastore.Length).Replace('/', '\\');
							item.Text = rel_no_ext.Substring(0, rel_no_ext.Length - fi.Extension.Length).Replace("\\", ".").Trim(new char[]{'.'});
							item.ImageIndex = SCRIPT;
						}
						else if (dd.IsMap(fi))
						{
							item.ImageIndex = MAP;
							item.Text = relative;
						}
						else if (dd.IsLibrary(fi))
						{
							item.ImageIndex = LIBRARY;
							item.Text = relative;
						}
						else if (dd.IsDatapool(fi))
						{
							item.ImageIndex = DATAPOOL;
							item.Text = relative;
						}
						else
						{
							// Under the "_logs" folder, only the file LogManager.GetLogFile names
							// for its own folder gets an item, shown under the folder's name.
							// Other files there, and any file of no known kind, are skipped.
							if (IsInLogStore(matches[i], datastore)
								&& matches[i].Equals(LogManager.GetLogFile(fi.Directory.FullName)))
							{
								item.ImageIndex = LOG;
								item.Text = fi.Directory.Name;
							}
							else
							{
								continue;
							}
						}
						// Skipped matches get no table entry, so they can never come back from
						// GetSelectionList.
						m_fileTable[item] = fi;
						pageControl.listViewFiles.Items.Add(item);
					}
					pageControl.ResumeLayout();
					pageControl.Visible = true;
				}
			}
		}

		/// <summary>Opens help to the "Select Items to Overwrite" topic</summary>
		public override void PerformHelp()
		{
			// Open help to the relevant topic
			rational_ide.GetIDE().OpenHelp("SelectItemstoOverwritePage.htm");
		}

		/// <summary>Get the list of files selected for overwrite</summary>
		/// <returns>An array of the paths selected for overwrit</returns>
		public string[] GetSelectedFilesArray()
		{
			DatastoreDefinition dd = DatastoreDefinition.Get(datastore);
			// Get selected files as file info
			ArrayList selected = GetSelectionList();
			// The list of data for overwriting
			selectedFiles = new ArrayList();
			object[] files = selected.ToArray();
			for (int index = 0; index < files.Length; index++)
			{
				FileInfo fi = (FileInfo) files[index];
				selectedFiles.Add(fi.FullName);
				// A selected script also brings its assets. A selected log brings every file in
				// its folder, so the whole log folder ends up in the returned list.
				if (dd.IsScript(fi))
				{
					string rel_no_ext = fi.FullName.Substring(datastore.Length);
					string scriptName = rel_no_ext.Substring(0, rel_no_ext.Length - fi.Extension.Length).Replace("\\", ".").Trim(new char[]{'.'});
					ScriptDefinition def = ScriptDefinition.Load(datastore, scriptName);
					string[] assets = def.GetScriptAssets(false);
					for (int i = 0; i < assets.Length; i++)
					{
						selectedFiles.Add(assets[i]);
					}
				}
				else if (IsInLogStore(fi.FullName, datastore))
				{
					FileInfo[] logFiles = fi.Directory.GetFiles();
					for (int i = 0; i < logFiles.Length; i++)
					{
						selectedFiles.Add(logFiles[i].FullName);
					}
				}
			}
			// Convert the array list to a string array (absolute path names to files)
			files = selectedFiles.ToArray();
			string[] filenames = new string[files.Length];
			for (int index = 0; index < files.Length; index++) {filenames[index] = (string) files[index];}
			return filenames;
		}

		/// <summary>Gets whether or not the ImportOverwritePage is visible.</summary>
		/// <returns>true if this ImportOverwritePage instance is visible, false otherwise.</returns>
		public bool IsVisible()
		{			
			return this.fVisible;
		}

		/// <summary>Get the list of selected files as FileInfo in a list</summary>
		/// <returns>The list of files selected as FileInfo objects</returns>
		public ArrayList GetSelectionList()
		{
			// The list to return
			ArrayList retVal = new ArrayList();
			ArrayList selected = pageControl.GetSelectedItems();
			if (selected.Count <= 0)
			{
				return retVal;
			}
			for (int i = 0; i < selected.Count; i++)
			{
				// Hashtable returns null for a missing key, so this type test also drops selected
				// items that have no entry in the current table.
				if (m_fileTable[selected[i]] is FileInfo)
				{
					retVal.Add(m_fileTable[selected[i]]);
				}
			}
			return retVal;
		}
	}

	/// <summary>
	/// Internal implementation class of ImportOverwritePage. Should not be referenced directly by clients.
	/// </summary>
	internal class ImportOverwritePageControl : UserControl
	{
		/// <summary>Button to select all the files</summary>
		public Button buttonSelectAll;
		/// <summary>Button to deselect all the files</summary>
		public Button buttonDeselectAll;
		/// <summary>List of checkable files</summary>
		public ListView listViewFiles;
		/// <summary>Images for the list</summary>
		public ImageList imageAssets;
		/// <summary>Necessary by the IDE</summary>
		private System.ComponentModel.IContainer components;
		/// <summary>The list of selected files</summary>
		private ArrayList list = new ArrayList();
		/// <summary>The list of selected list view items</summary>
		private ArrayList itemList = new ArrayList();

		/// <summary>Constructor</summary>
		public ImportOverwritePageControl()
		{
			InitializeComponent();
		}

		/// <summary>Clean up any resources being used</summary>
		/// <param name="disposing">true to release managed resources as well</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>Made by the designer</summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ImportOverwritePageControl));
			this.listViewFiles = new System.Windows.Forms.ListView();
			this.imageAssets = new System.Windows.Forms.ImageList(this.components);
			this.buttonSelectAll = new System.Windows.Forms.Button();
			this.buttonDeselectAll = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listViewFiles
			// 
			this.listViewFiles.CheckBoxes = true;
			this.listViewFiles.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.listViewFiles.Location = new System.Drawing.Point(8, 0);
			this.listViewFiles.Name = "listViewFiles";
			this.listViewFiles.Size = new System.Drawing.Size(520, 208);
			this.listViewFiles.SmallImageList = this.imageAssets;
			this.listViewFiles.TabIndex = 0;
			this.listViewFiles.View = System.Windows.Forms.View.List;
			this.listViewFiles.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewFiles_ItemCheck);
			// 
			// imageAssets
			// 
			this.imageAssets.ImageSize = new System.Drawing.Size(16, 16);
			this.imageAssets.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageAssets.ImageStream")));
			this.imageAssets.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// buttonSelectAll
			// 
			this.buttonSelectAll.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonSelectAll.Location = new System.Drawing.Point(16, 216);
			this.buttonSelectAll.Name = "buttonSelectAll";
			this.buttonSelectAll.Size = new System.Drawing.Size(168, 24);
			this.buttonSelectAll.TabIndex = 1;
			this.buttonSelectAll.Text = "buttonSelectAll";
			this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
			// 
			// buttonDeselectAll
			// 
			this.buttonDeselectAll.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonDeselectAll.Location = new System.Drawing.Point(208, 216);
			this.buttonDeselectAll.Name = "buttonDeselectAll";
			this.buttonDeselectAll.Size = new System.Drawing.Size(168, 24);
			this.buttonDeselectAll.TabIndex = 2;
			this.buttonDeselectAll.Text = "buttonDeselectAll";
			this.buttonDeselectAll.Click += new System.EventHandler(this.buttonDeselectAll_Click);
			// 
			// ImportOverwritePageControl
			// 
			this.Controls.Add(this.buttonDeselectAll);
			this.Controls.Add(this.buttonSelectAll);
			this.Controls.Add(this.listViewFiles);
			this.Name = "ImportOverwritePageControl";
			this.Size = new System.Drawing.Size(536, 256);
			this.ResumeLayout(false);

		}
		/// <summary>Event handler for the select all button</summary>
		/// <param name="sender">The object that raised the event</param>
		/// <param name="e">The event argument</param>
		private void buttonSelectAll_Click(object sender, System.EventArgs e)
		{
			// Setting Checked raises ItemCheck, which keeps the selection lists in step with the
			// boxes.
			foreach (object item in listViewFiles.Items)
			{
				((ListViewItem) item).Checked = true;
			}
		}

		/// <summary>Event handler for the delect all button</summary>
		/// <param name="sender">The object that raised the event</param>
		/// <param name="e">The event argument</param>
		private void buttonDeselectAll_Click(object sender, System.EventArgs e)
		{
			foreach (object item in listViewFiles.Items)
			{
				((ListViewItem) item).Checked = false;
			}
		}

		/// <summary>Get the selection list of check boxes that are currently checked</summary>
		/// <returns>The list selected list view items</returns>
		public ArrayList GetSelectedItems()
		{
			return itemList;
		}

		/// <summary>Handler for when an item is checked/unchecked</summary>
		/// <param name="sender">The object that raised the event</param>
		/// <param name="e">The event argument</param>
		private void listViewFiles_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			// ItemCheck is raised before the state changes, so the new state comes from
			// e.NewValue, not curItem.Checked. list holds texts and itemList holds the items, and
			// both change together.
			ListViewItem curItem = listViewFiles.Items[e.Index];
			string itemText = curItem.Text;

			// If the newValue is true, then the item is checked and should be added.
			// otherwise, it is unchecked and should be removed.
			if (e.NewValue == CheckState.Checked)
			{
				list.Add(itemText);
				itemList.Add(curItem);
			}
			else
			{
				list.Remove(itemText);
				itemList.Remove(curItem);
			}
		}
	}
}
