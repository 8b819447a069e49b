using System;
using System.Runtime.InteropServices;
using EnvDTE;

namespace Rational.Test.Ft.VisualStudio
{
	/// <summary>
	/// Interface for the rft_net automation component.
	/// </summary>
	[Guid("E4619064-B725-4971-B07B-6753A3D690F3")]
	public interface IRftNet
	{
		/// <summary>
		/// Initialize the object.
		/// </summary>
		void Init(EnvDTE.DTE dte);

		/// <summary>
		/// Prepare rft_net for termination.
		/// </summary>
		void Terminate();

		/// <summary>
		/// Edit applications.
		/// </summary>
		void EditApplications();

		/// <summary>
		/// Enable environment.
		/// </summary>
		void EnableEnvironment();

		/// <summary>
		/// Configure object properties.
		/// </summary>
		void ConfigureObjectProperties();

		/// <summary>
		/// Calls the Inspect feature.
		/// </summary>
		void Inspect();

		/// <summary>
		/// Interface method to run a script.
		/// </summary>
		void Run();

        /// <summary>
        /// Interface method to debug a script.
        /// </summary>
        void Debug();
        


        /// <summary>
		/// Create a new datastore.
		/// </summary>
		bool CreateDatastore(string datastoreLocation, string datastoreName, bool fCreate);

		/// <summary>
		/// Refresh the specified datastore.
		/// </summary>
		void RefreshDatastore(string datastoreLocation, int optionValue);

		/// <summary>
		/// Edit datastore properties.
		/// </summary>
		void SetDatastoreProperties(string datastoreLocation, string datastoreName);

		/// <summary>
		/// Recreate shared item references for scripts.
		/// </summary>
		void ResetReferences(string datastoreLocation);

		/// <summary>
		/// Unload datastore from memory.
		/// </summary>
		void CloseDatastore(string datastoreLocation);

		/// <summary>
		/// Create a new script.
		/// </summary>
		bool CreateScript(string datastore, string target, string lang, bool empty, bool fileOverWritten);

		/// <summary>
		/// Create a new super class.
		/// </summary>
		bool CreateSuperClass(string datastore, string classFile, string lang);

		/// <summary>
		/// Create a new utility class.
		/// </summary>
		bool CreateUtilityClass(string datastore, string classFile, string lang);

		/// <summary>
		/// Create a new map.
		/// </summary>
		bool CreateMap(string datastore, string mapFile);

		/// <summary>
		/// Merge selected map into existing primary map.
		/// </summary>
		void MergeMap(string datastore, string mapFile);

		/// <summary>
		/// Create a new datapool.
		/// </summary>
		bool CreateDatapool(string datastore, string datapoolFile);

		/// <summary>
		/// Export selected datapool as XML.
		/// </summary>
		void ExportDatapool(string datastore, string datapoolFile);

		/// <summary>
		/// Associate datapool with the open script file.
		/// </summary>
		bool DpAssociateScript(string datastore, string datapoolFile);

		/// <summary>
		/// Edit file based on extension.
		/// </summary>
		void EditFile(string datastore, string filename, string mapId, string script);

		/// <summary>
		/// Set the default map for the current datastore.
		/// </summary>
		void SetMapDefault(string datastore, string mapFile);

		/// <summary>
		/// Clear the default map for the current datastore.
		/// </summary>
		void ClearMapDefault(string datastore);

		/// <summary>
		/// Check if the selected map is the default map for the current datastore.
		/// </summary>
		bool IsDefaultMap(string datastore, string mapFile);

		/// <summary>
		/// Create a RemoteMethod call for a Object Map Editor
		/// </summary>
		void InsertRecording();

		/// <summary>
		/// Create a RemoteMethod call for a VP Editor
		/// </summary>
		void InsertVP();

		/// <summary>
		/// Create a RemoteMethod call for a Object Map Editor
		/// </summary>
		void InsertTestObject();

		/// <summary>
		/// Create a data driven command.
		/// </summary>
		void InsertDataDrivenCommand();

		/// <summary>
		/// Insert a test object or VP at cursor location.
		/// </summary>
		void InsertAssetAtCursor(string name, bool isTestObject);

		/// <summary>
		/// Implements the desired action of 'Update Helper' command.
		/// </summary>
		void UpdateHelper();

		/// <summary>
		/// Update the assets that the script uses.
		/// </summary>
		/// <param name="datastore"></param>
		/// <param name="script"></param>
		void UpdateAssets(string strDatastore, string strScript);

		/// <summary>
		/// Update assets used by scripts associated with a datapool.
		/// </summary>
		/// <param name="datastore">datastore</param>
		/// <param name="datapool">datapool</param>
		void UpdateAssociatedScripts(string strDatastore, string strDatapool, string strOldName, string strNewName);

		/// <summary>
		/// Check if the selected object is a script file.
		/// </summary>
		bool IsScript();

		/// <summary>
		/// Get datapool caption.
		/// </summary>
		string GetDatapoolCaption();

		/// <summary>
		/// Get map caption.
		/// </summary>
		string GetMapCaption();

		/// <summary>
		/// Get script helper file caption.
		/// </summary>
		string GetScriptHelperCaption();

		/// <summary>
		/// Get superscript caption.
		/// </summary>
		string GetSuperScriptCaption();

		/// <summary>
		/// Get role of test object.
		/// </summary>
		string GetRole(string testObjectName);

		/// <summary>
		/// Select datapool name for associating with script.
		/// </summary>
		string SelectDatapoolName();

		/// <summary>
		/// Check structure of new datapool.
		/// </summary>
		bool CheckDpStruct(string strDatastore, string strOldName, string strNewName);

		/// <summary>
		/// Set an associated datapool by user. Datapool structure checking has been called already.
		/// </summary>
		void SetStoreDatapool(string dpName);

		/// <summary>
		/// Remove reference for script datapool.
		/// </summary>
		void RemoveDatapoolAssociation();

		/// <summary>
		/// Ask if local datapool should be removed.
		/// </summary>
		void AskToDeletePrivateDatapool();

		/// <summary>
		/// Check if a datapool is private.
		/// </summary>
		bool IsPrivateDatapool(string datapoolName);

		/// <summary>
		/// Check if a datapool is declared.
		/// </summary>
		bool IsDatapool(string datapoolName);

		/// <summary>
		/// Get the script name.
		/// </summary>
		string GetScriptName();

		/// <summary>
		/// Get the datapool name.
		/// </summary>
		string GetDatapoolName();

		/// <summary>
		/// Get first VP name.
		/// </summary>
		string GetFirstVPName();

		/// <summary>
		/// Get next VP name.
		/// </summary>
		string GetNextVPName();

        /// <summary>
        /// Get first test object name.
        /// </summary>
        string GetFirstTestObjectName();

        /// <summary>
        /// Get next test object name.
        /// </summary>
        string GetNextTestObjectName();

        /// <summary>
        /// Open an asset.
        /// </summary>
        void OpenTestObject(string testObjectName);

		/// <summary>
		/// Open an asset.
		/// </summary>
		void OpenVP(string vpName);


		/// <summary>
		/// Open associated map.
		/// </summary>
		void OpenMap();

		/// <summary>
		/// Open superclass in editor.
		/// </summary>
		void OpenSuperScript();

		/// <summary>
		/// Return true if selected script has an associated superclass.
		/// </summary>
		bool HasSuperScript();

		/// <summary>
		/// Ask the user for a superclass to associate with script.
		/// </summary>
		string AskSuperScriptName();

		/// <summary>
		/// Insert 'as script file' command at cursor location.
		/// </summary>
		void InsertAsCallScript(string datastore, string file, bool isFolder);

        /// <summary>
        /// Returns the associated datapool
        /// </summary>
        string GetDatapool();

        /// <summary>
        /// Creates the local datapool if not its already created.
        /// </summary>
        void CreateLocalDatapool();

        #region Properties page features

        /// <summary>
        /// Open and show script log
        /// </summary>
        void OpenLog(string logFolderName);

		/// <summary>
		/// Open Comparator with selected file system.
		/// </summary>
		void OpenComparator(string fileSystemItem);

		/// <summary>
		/// Open Screen Snapshot.
		/// </summary>
		void OpenScreenSnapshot(string logFolderName);

        /// <summary>
        /// Return true if the log folder contains folder Actuals, which by convention contains the actual recognized
        /// images in case of VP/s failure.
        /// </summary>
        bool HasActualVP(string logFolderName);

        /// <summary>
        /// Get the first vp failure image file in Actual folder.
        /// </summary>
        string GetFirstActualVP(string logFolderName);

		/// <summary>
		/// Get the next vp failure file.
		/// </summary>
		string GetNextActualVP();

		/// <summary>
		/// Get the VP name from given actual vp file name.
		/// </summary>
		string GetVPNameFromActual(string vpActual);

		/// <summary>
		/// Get screan snapshot, if exists.
		/// </summary>
		string GetScreenSnapshot(string logFolderName);

		/// <summary>
		/// Return true if the given script has a log.
		/// </summary>
		bool HasLog(string logFolderName);

		/// <summary>
		/// Highlight the test object on the application under test.
		/// </summary>
		void HighlightTestObject(string testObjectName);

		/// <summary>
		/// Generate helper from the selected test object.
		/// </summary>
		void InterfaceSummary(string testObjectName);

		/// <summary>
		/// Delete selected script.
		/// </summary>
		bool DeleteScript(string scriptFileName, DeleteHow eHow);

		/// <summary>
		/// Check if selected non-script file can be deleted.
		/// </summary>
		DeleteHow GetDeleteHow(string fileName);

		/// <summary>
		/// Delete log file.
		/// </summary>
		bool DeleteLog(string log);

		/// <summary>
		/// Delete selected file.
		/// </summary>
		bool DeleteFile(string fileName, DeleteHow eHow);

		/// <summary>
		/// Copy selected script.
		/// </summary>
		bool CopyScript(string oldScriptFile, string newScriptFile);

		/// <summary>
		/// Rename selected script.
		/// </summary>
		bool RenameScript(string scriptFile, string newScriptFile);

		/// <summary>
		/// Rename selected file.
		/// </summary>
		bool RenameFile(string oldFile, string newfile);

		/// <summary>
		/// Rename selected project.
		/// </summary>
		bool RenameProject(string sOldProject, string newProject);

        /// <summary>
        /// Notify FtVs to check out or undo check out on VP or object rename.
        /// </summary>
        /// <param name="oldName">The name before the rename.</param>
        /// <param name="newName">The name after the rename.</param>
        /// <param name="isTestObject">See isTestObject in this class.</param>
        void RenameAsset(string oldName, string newName, bool isTestObject);

		/// <summary>
		/// Returns the truncated script name for displaying the script name in a label.
		/// </summary>
		string GetScriptText(int labelWidth, string fontName, float size);

		/// <summary>
		/// Makes a selection of current item for the SCC of the IDE.
		/// </summary>
		void SelectCurrentItem();

		/// <summary>
		/// Returns the 'java rft -datastore -script' command line from current item state.
		/// </summary>
		string GetRationalFtArguments(string datastore, string script);

		/// <summary>
		/// Sets Test features to playback mode.
		/// </summary>
		void SetToPlaybackMode();

		/// <summary>
		/// Sets IDE features to debug/nodebug mode.
		/// </summary>
		void SetDebug(bool isDebug);

		/// <summary>
		/// Sets Test features back to normal after playback.
		/// </summary>
		void SetToAfterPlaybackMode();

		/// <summary>
		/// Verify the name of new folder.
		/// </summary>
		void VerifyTestFolderName(string name,string lang);

		/// <summary>
		/// Verify the name of new script.
		/// </summary>
		void VerifyScriptName(string datastore, string name,string lang);

		/// <summary>
		/// Verify the name of new datapool.
		/// </summary>
		void VerifyDatapoolName(string datastore, string name,string lang);

		/// <summary>
		/// If app tool is open close it, return false if 
		/// application tool is still open
		/// </summary>
		bool EnsureAppToolClosed();

		/// <summary>
		/// Sets up environment and scripting language if not already.
		/// </summary>
		void EnableDefaultEnvironments();


		/// <summary>
		/// Manually register the datastore.
		/// </summary>
		void RegisterDatastore(string datastore, string logicalName, bool register);

		/// <summary>
		/// Check if RTM is installed in system.
		/// </summary>
		/// <returns></returns>
		bool IsTestManagerInstalled();

        /// <summary>
        /// Check if RTM is open and logged in.
        /// </summary>
        /// <returns></returns>
        bool IsLoggedIn();

		/// <summary>
		/// If a datastore can be registered.
		/// </summary>
		bool CanDatastoreBeRegistered(string datastore);

		/// <summary>
		/// If a datastore can be un-registered.
		/// </summary>
		bool CanDatastoreBeUnRegistered(string datastore);


		/// <summary>
		/// Import selected datastore.
		/// </summary>
		void Import(string datastore);


		/// <summary>
		/// Export selected datastore.
		/// </summary>
		void Export(string datastore);


		/// <summary>
		/// Clear all selections.
		/// </summary>
		void ClearSelectedAssets();


		/// <summary>
		/// Add a selected test object.
		/// </summary>
		void AddSelectedTestObjectName(string name);


		/// <summary>
		/// Add a selected VP.
		/// </summary>
		void AddSelectedVPName(string name);


		/// <summary>
		/// Delete selected assets.
		/// </summary>
		bool DeleteSelectedAssets();


		/// <summary>
		/// Set dialog font.
		/// </summary>
		void SetDialogFont(string name, int size);


		/// <summary>
		/// Set OME font.
		/// </summary>
		void SetOMEFont(string name, int size);


		/// <summary>
		/// Set VPC font.
		/// </summary>
		void SetVPCFont(string name, int size);


		/// <summary>
		/// Set VPE font.
		/// </summary>
		void SetVPEFont(string name, int size);


		/// <summary>
		/// Get path to RFT_VSNet_Ref.dll file.
		/// </summary>
		string GetFtNetReference();


        /// <summary>
        /// Find literal in datapool edit box.
        /// </summary>
        string FindLiteral(bool strings, bool numbers, bool booleans, bool searchup);


		/// <summary>
		/// Replace literal in datapool edit box with name of column.
		/// </summary>
		void ReplaceLiteral(string datapoolFile, string text, string columnName, bool addToDatapool);


		/// <summary>
		/// Get find line parameters.
		/// </summary>
		void GetFindLine(out int nLine, out bool bLine);

        
        /// <summary>
        /// Checkout file only if CM supports On Demand Checkout.
        /// </summary>
        bool CheckoutOnDemand(String name);


        /// <summary>
        /// Copy non-script file.
        /// </summary>
        bool CopyFile(string oldfile, string newFile);


		/// <summary>
		/// In case of ClearCase CM, this disables the CC's integration because this plugin is
		/// going to add files to VSS at different times that CC can handle.
		/// </summary>
		void DisableClearCaseIntegration();

		/// <summary>
		/// return true if the ClearCase is running
		/// </summary>
		bool IsClearCaseRunning();

		/// <summary>
		/// Show the Pending check-ins dilaog box of the IDE.
		/// </summary>
		void ShowPendingCheckins(bool bShow);

        /// <summary>
        /// Returns value indicating visibility of Pending checkins dialog box of the IDE.
        /// </summary>
        /// <returns></returns>
        bool IsPendingCheckinsVisible();


		/// <summary>
		/// Select the private datapool.
		/// </summary>
		void AddPrivateDatapool();

		/// <summary>
		/// Opens the given data set.
		/// </summary>
		void OpenDataset(string datasetFileName);
        /// <summary>
        /// Returns the string value of column names of the given data set in the order in which they should be displayed.
        /// </summary>
        string GetDatasetColumnNames(String datasetFileName);
        #endregion
	}
}
