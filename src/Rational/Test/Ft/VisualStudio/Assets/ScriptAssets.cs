using System;
using System.Drawing;
using System.IO;
using System.Collections;
using EnvDTE;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Config;
using Rational.Test.Ft.VisualStudio.Dialogs;
using Rational.Test.Ft.VisualStudio.Dp;
using Rational.Test.Ft.VisualStudio.SuperScript;
using Rational.Test.Ft.Application;
using System.Windows.Forms;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Assets
{
	/// <summary>
	/// Loads and manages the data assets of a script
	/// </summary>
	internal class ScriptAssets
	{
		private ScriptDefinition scriptDef;
		private DTE dte;
                DatastoreDefinition dd;
		IEnumerator vpNames;
		IEnumerator testObjectNames;
		ArrayList selectedVPNames = new ArrayList();
		ArrayList selectedTestObjectNames = new ArrayList();
		string selectedPrivateDatapool;
        string datastore;
        string datapoolName = null;
		string script;

		/// <summary>
		/// Refresh assets
		/// </summary>
		public void Refresh()
		{
			// Reloads using the arguments from the last Update call, so it does nothing useful
			// until Update has run once.
			Update(dte, datastore, script);
		}


		/// <summary>
		/// Read assets from script definition file.
		/// </summary>
		public void Update(DTE dte, string datastore, string script)
		{
			// Locks on this instance; only this method takes the lock, so the other members read
			// the fields without it.
			lock (this)
			{
				// A null or empty datastore or script leaves no definition, and every asset query
				// then returns its empty default.
				if (datastore == null || script == null
					|| datastore == "" || script == "")
				{
					scriptDef = null;
				}
				else
				{
					try
					{
						// A load failure is swallowed and treated the same as having no script
						// selected.
						scriptDef = ScriptDefinition.Load(datastore, script);
					}
					catch (Exception)
					{
						scriptDef = null;
					}
				}
				// The arguments are stored even when loading failed, so Refresh retries with the
				// same values.
				this.datastore = datastore;
				this.script = script;
				this.dte = dte;
			}
		}


		/// <summary>
		/// Clear all selections.
		/// </summary>
		public void ClearSelectedAssets()
		{
			selectedTestObjectNames.Clear();
			selectedVPNames.Clear();
			selectedPrivateDatapool = null;
		}


		/// <summary>
		/// Add a selected test object.
		/// </summary>
		public void AddSelectedTestObjectName(string name)
		{
			selectedTestObjectNames.Add(name);
		}


        /// <summary>
        /// Add a selected VP.
        /// </summary>
        public void AddSelectedVPName(string name)
        {
            selectedVPNames.Add(name);
        }


		/// <summary>
		/// Select the private datapool for deletion.
		/// </summary>
		public void AddPrivateDatapool()
		{
			if (scriptDef != null)
			{
				// Marks the datapool for deletion only when it is the script's private one; with
				// no definition the selection is cleared.
				string ds = scriptDef.GetDatasetName();
				if (IsPrivateDatapool(ds))
					selectedPrivateDatapool = GetDatapoolCaption();
			}
			else
				selectedPrivateDatapool = null;
		}


		/// <summary>
		/// Get selected test object names.
		/// </summary>
		public ArrayList GetSelectedTestObjectNames()
		{
			return selectedTestObjectNames;
		}


		/// <summary>
		/// Get selected VP names.
		/// </summary>
		public ArrayList GetSelectedVPNames()
		{
			return selectedVPNames;
		}


		/// <summary>
		/// Get selected private datapool name.
		/// </summary>
		public string GetSelectedPrivateDatapool()
		{
			return selectedPrivateDatapool;
		}


		/// <summary>
		/// Open associated map.
		/// </summary>
		public void OpenMap()
		{
			if (scriptDef != null)
			{
				string map = datastore + Path.DirectorySeparatorChar + scriptDef.GetMapName();
				OpenAssetAction act = new OpenAssetAction(datastore, map, null, scriptDef.GetScriptName());
				act.Run();
			}
		}


		/// <summary>
		/// Returns the associated datapool
		/// </summary>
        public string GetDatapool()
        {
            if (scriptDef != null)
            {
				string datapoolFile;

                string newName = scriptDef.GetDatasetName();

                // A null name or the localized local-datapool caption both take this branch, but
                // only the caption case keeps the built path; a null name yields null.
                if (newName == null || newName.Equals(Message.Fmt("vs.local_datapool")))
                {
                    // Builds the private datapool path from the script's base name, the suffix for
                    // file kind 22 and that kind's datastore folder.
                    string datasetName = FileManager.GetBaseName(scriptDef.GetScriptName()) + "." + FileManager.GetFileSuffix(22);
                    datapoolFile = datastore + Path.DirectorySeparatorChar + FileManager.GetFileDataStoreLocation(22) + Path.DirectorySeparatorChar + datasetName;

                    if (newName == null)
                        datapoolName = newName;
                    else
                        datapoolName = datapoolFile;
                }
                else if (!newName.Equals(""))
                {
                    datapoolFile = datastore + Path.DirectorySeparatorChar + newName;
                    datapoolName = datapoolFile;
                }
                else
                    datapoolName = null;
            }
            
            // With no definition this returns whatever an earlier call or DpStructureChanged left
            // in the cached field.
            return datapoolName;
        }
        public void CreateLocalDatapool()
        {
            if (scriptDef != null)
            {
                // Uses file kind 42 for the folder and suffix, matching GetPrivateDatapoolName,
                // not kind 22 used in GetDatapool.
                string dsName = FileManager.GetFileDataStoreLocation(42) + Path.DirectorySeparatorChar + FileManager.GetBaseName(scriptDef.GetScriptName()) + "." + FileManager.GetFileSuffix(42);
                FileInfo dataset = new FileInfo(datastore + Path.DirectorySeparatorChar + dsName);
                // Creates the dataset and records it only once; an existing file leaves the
                // definition untouched.
                if (!dataset.Exists)
                {
                    LogExtensionUtil.GetJavaServer().CreateDataset(datastore, dataset.FullName);
                    scriptDef.SetDatasetName(dsName);
                    ScriptDefinition.Store(scriptDef, scriptDef.GetScriptDefinitionFile());
                }
            }
        }


		/// <summary>
		/// Open an asset.
		/// </summary>
		public void OpenTestObject(string testObjectName)
		{
			if (scriptDef != null)
			{
				string map = datastore + Path.DirectorySeparatorChar + scriptDef.GetMapName();
				string mapId = scriptDef.GetMapId(testObjectName);
				OpenAssetAction act = new OpenAssetAction(datastore, map, mapId, scriptDef.GetScriptName());
				act.Run();
			}
		}


		/// <summary>
		/// Open an asset.
		/// </summary>
		public void OpenVP(string vpName)
		{
			if (scriptDef != null)
			{
				string vp = scriptDef.GetVpFileName(vpName);
				OpenAssetAction act = new OpenAssetAction(datastore, vp, null, scriptDef.GetScriptName());
				act.Run();
			}
		}


		/// <summary>
		/// Returns the truncated script name for displaying the script name in a label.
		/// </summary>
		public string GetScriptText(int labelWidth, string fontName, float size)
		{
			if (scriptDef == null)
				return "";

			string caption = scriptDef.GetScriptName();
			try
			{			
				SizeF sz;
				using (Font font = new Font(fontName, size))
				using (Bitmap bm = new Bitmap(1, 1))
				using (Graphics graphics = Graphics.FromImage(bm))
					sz = graphics.MeasureString(caption, font);

				// When the name is wider than the label, only the part from the last dot on is
				// shown, prefixed with "...".
				if (Convert.ToInt32(sz.Width) > labelWidth)
				{
					int n = caption.LastIndexOf(".");
					// A name with no dot, or a dot only at index 0, is returned in full even if it
					// is too wide.
					if (n > 0)
						return "..." + caption.Substring(n);
				}
			}
			catch (Exception)
			{
				// just ignore all errors
			}

			return caption; 
		}


		/// <summary>
		/// Get datapool name.
		/// </summary>
		public string GetDatapoolName()
		{
			if (scriptDef != null)
				return scriptDef.GetDatasetName();

			return "";
		}


		/// <summary>
		/// Get first VP name.
		/// </summary>
		public string GetFirstVPName()
		{
			if (scriptDef != null)
			{
				vpNames = scriptDef.GetVpNames();
				// Each call to GetFirstVPName restarts the shared enumerator that GetNextVPName
				// then advances.
				vpNames.Reset();
				return GetNextVPName();
			}
			else
				return null;
		}


		/// <summary>
		/// Get next VP name.
		/// </summary>
		public string GetNextVPName()
		{
			if (vpNames != null)
			{
				if (vpNames.MoveNext())
					return (string)vpNames.Current;
				else
					return null;
			}
			else
				return null;
		}


		/// <summary>
		/// Get first test object name.
		/// </summary>
		public string GetFirstTestObjectName()
		{
			if (scriptDef != null)
			{
				testObjectNames = scriptDef.GetTestObjectNames();
				// Restarts the shared enumerator that GetNextTestObjectName advances.
				testObjectNames.Reset();
				return GetNextTestObjectName();
			}
			else
				return null;
		}


		/// <summary>
		/// Get next test object name.
		/// </summary>
		public string GetNextTestObjectName()
		{
			if (testObjectNames != null)
			{
				if (testObjectNames.MoveNext())
					return (string)testObjectNames.Current;
				else
					return null;
			}
			else
				return null;
		}


		/// <summary>
		/// Get datapool caption.
		/// </summary>
		public string GetDatapoolCaption()
		{
			if (scriptDef != null)
			{
				if (scriptDef.IsPrivateDataset())
					return Message.Fmt("vs.local_datapool");
				else
					return scriptDef.GetDatasetName();
			}
			else
				return "";
		}


		/// <summary>
		/// Get map caption.
		/// </summary>
		public string GetMapCaption()
		{
			if (scriptDef != null)
			{
				if (scriptDef.IsPrivateMap())
					return Message.Fmt("vs.local_map");
				else
					return scriptDef.GetMapName();
			}
			else
				return "";
		}


		/// <summary>
		/// True if selected object is a script.
		/// </summary>
		public bool IsScript()
		{
			return scriptDef != null;
		}


		/// <summary>
		/// Get role of test object.
		/// </summary>
		public string GetRole(string testObjectName)
		{
			if (scriptDef != null)
			{
				if (scriptDef.IsDeletedFromMap(testObjectName))
					return "deleted";
				else
					return scriptDef.GetRole(testObjectName).ToLower();
			}
			else
				return "";
		}


		/// <summary>
		/// Get script name.
		/// </summary>
		public string GetScriptName()
		{
			if (scriptDef != null)
				return scriptDef.GetScriptName();
			else
				return "";
		}


		/// <summary>
		/// Get script helper caption.
		/// </summary>
		public string GetScriptHelperCaption()
		{
			string sname = GetScriptName();
			// With no dot, LastIndexOf returns -1 and the whole name is kept; an empty name gives
			// only the suffix.
			int n = sname.LastIndexOf('.');
			return sname.Substring(n + 1) + FileManager.GetHelperClassNameSuffix();
		}


		/// <summary>
		/// Get superscript caption.
		/// </summary>
		public string GetSuperScriptCaption()
		{
			if (scriptDef != null)
			{
				string sup = scriptDef.GetHelperSuperClass();
				if (sup == null || sup.Equals(""))
					sup = "RationalTestScript";

				return sup;
			}
			else
				return "";
		}


		/// <summary>
		/// Open superclass in editor.
		/// </summary>
		public void OpenSuperScript()
		{
			if (scriptDef != null)
			{
				string basename = scriptDef.GetHelperSuperClass();
				if (basename != null && !basename.Equals(""))
				{
					// replace dots with back slashes
					basename = basename.Replace('.', '\\');
					// assume only UDC in VB
					string file = datastore + "\\" + basename + ".vb";
					dte.OpenFile(EnvDTE.Constants.vsViewKindPrimary, file).Visible = true;
				}
				else
				{
					// With no superclass, activates the Object Browser instead of opening a file.
					dte.Windows.Item(EnvDTE.Constants.vsWindowKindObjectBrowser).Activate();
				}
			}
		}


		/// <summary>
		/// Returns true if the script has a super script assigned.
		/// </summary>
		public bool HasSuperScript()
		{
			if (scriptDef != null)
			{
				string sup = scriptDef.GetHelperSuperClass();
				return (sup != null && !sup.Equals(""));
			}
			else
				return false;
		}


		/// <summary>
		/// Ask for a super script class name.
		/// </summary>
		public string AskSuperScriptName()
		{
			if (scriptDef != null)
			{
				// Ask for super script name
				SelectHelperSuperclassDialog dlg = new SelectHelperSuperclassDialog();
				string superName = dlg.AskForBaseClassName(datastore, "vb", scriptDef.GetHelperSuperClass());

				// Choosing the default base class or nothing clears the stored superclass so it
				// stays implicit.
				if (superName.Equals("RationalTestScript") || superName.Equals(""))// the implicit default value
					scriptDef.SetHelperSuperClass(null);
				else
					scriptDef.SetHelperSuperClass(superName);

				ScriptDefinition.Store(scriptDef, scriptDef.GetScriptDefinitionFile());
				return superName;
			}
			return "";
		}


		/// <summary>
		/// Ask user for a datapool that will be associated with the script.
		/// </summary>
		/// <returns>Name of datastore relative datapool.</returns>
		public string SelectDatapoolName()
		{
			if (scriptDef != null)
			{
				SelectDatapoolDialog dlg = new SelectDatapoolDialog();
				return dlg.AskForDatapoolName(datastore, scriptDef.GetDatasetName());
			}

			return "";
		}


		/// <summary>
		/// Set datapool to selected datapool.
		/// </summary>
		public void SetStoreDatapool(string datapoolName)
		{
			if (scriptDef != null)
			{
				// An empty name keeps the current association but the definition is still stored.
				if (!datapoolName.Equals(""))
					scriptDef.SetDatasetName(datapoolName);
				ScriptDefinition.Store(scriptDef, scriptDef.GetScriptDefinitionFile());
			}
		}


		/// <summary>
		/// Get private datapool name.
		/// </summary>
		public string GetPrivateDatapoolName()
		{
			if (scriptDef != null)
				return FileManager.GetFileDataStoreLocation(42) + Path.DirectorySeparatorChar + FileManager.GetBaseName(scriptDef.GetScriptName())
					+ "." + FileManager.GetFileSuffix(42);
			else
				return "";
		}


		/// <summary>
		/// Check if datapool associate will change the datapool structure, and take appropriate actions.
		/// </summary>
		public bool CheckDpStruct(string datastore, string oldDpName, string newDpName)
		{
			bool bDpAssociate = true;
			if (DpStructureChanged(datastore, oldDpName, newDpName))
			{
				if (MessageBox.Show(Message.Fmt("vs.assocscriptfileaction.structurechanged"), Message.Fmt("vs.assocscriptfileaction.structurechanged.title"),
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					bDpAssociate = false;
				}			
			}
			return bDpAssociate;
		}


		/// <summary>
		/// Check of new datapool association will change the datapool structure.
		/// </summary>
		private bool DpStructureChanged(string datastore, string oldName, string newName)
		{
			if (scriptDef == null)
				return false;

			if (oldName == null || oldName.Equals(""))
				return false;

			// A private name on either side is resolved to its real datastore-relative file before
			// the existence checks.
			if (IsPrivateDatapool(oldName))
				oldName = scriptDef.GetDatasetName();

			if (IsPrivateDatapool(newName))
				newName = GetPrivateDatapoolName();

            // Caches the resolved new name as a side effect, which GetDatapool can return later.
            datapoolName = newName;

			FileInfo oldFile = new FileInfo(datastore + "\\" + oldName);
			FileInfo newFile = new FileInfo(datastore + "\\" + newName);
			
			// Only when neither file exists is the structure treated as unchanged; any existing
			// file counts as a change.
			if (oldFile.Exists && !newFile.Exists)
				return true;
			else if (!oldFile.Exists && newFile.Exists)
				return true;
			else if (!oldFile.Exists && !newFile.Exists)
				return false;
			else
				return true;
		}


		/// <summary>
		/// Delete the script local datapool and refference.
		/// </summary>
		public void AskToDeletePrivateDatapool()
		{
			if (scriptDef != null)
			{
				string privDpName = FileManager.GetPrivateDatasetName(GetScriptName());
				string privDpXmlName = FileManager.GetPrivateDatasetMetadataName(privDpName);
				FileInfo lds = new FileInfo(datastore + Path.DirectorySeparatorChar + privDpName);
				FileInfo ldmd = new FileInfo(datastore + Path.DirectorySeparatorChar + privDpXmlName);

				if (lds.Exists || ldmd.Exists)
				{
					if (MessageBox.Show(Message.Fmt("vs.assocscriptfileaction.deleteprivate"), Message.Fmt("vs.assocscriptfileaction.deleteprivate.title"),
						MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						scriptDef.RemovePrivateDatapool();
					}
				}
			}
		}


		/// <summary>
		/// Return true if a datapool is private.
		/// </summary>
		public bool IsPrivateDatapool(string datasetName)
		{
			return (datasetName != null && scriptDef != null && FileManager.IsPrivateDataset(scriptDef.GetDatastore(), datasetName));
		}


		/// <summary>
		/// Remove datapool association if ver.
		/// </summary>
		public void RemoveDatapoolAssociation()
		{
			UIMessage msgUI = new UIMessage();
			if (msgUI.AskYesNoQuestion(Message.Fmt("vs.removeassociation.confirm")))
			{
				// Offers to delete the private datapool files before the association is cleared.
				if (scriptDef.IsPrivateDataset())
					AskToDeletePrivateDatapool();

				// An empty dataset name marks the script as having no datapool; a store failure is
				// shown.
				scriptDef.SetDatasetName("");
				try
				{
					ScriptDefinition.Store(scriptDef, scriptDef.GetScriptDefinitionFile());
				}
				catch (Exception e)
				{
					msgUI.ShowThrowableAsError(e);
				}
			}
		}




		/// <summary>
		/// Return true if a datapool is declared by DatastoreDefinition.
		/// </summary>
		public bool IsDatapool(string datapoolName)
		{
			if (datastore == "" || datastore == null)
				return false;
			FileInfo dp = new FileInfo(datapoolName);
			// Re-reads the datastore definition on every call and keeps it in the field.
			dd = DatastoreDefinition.Get(datastore);
			return dd.IsDatapool(dp);
		}
		public string GetDatastore()
		{
			return datastore;	
		}
		public void openDataset()
		{
			string datapoolName = GetDatapool();

			LogExtensionUtil.GetJavaServer().OpenDataset(datapoolName);
		}
	}
}
