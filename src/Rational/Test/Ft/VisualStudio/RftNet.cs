/*
 * Connects the Visual Studio automation model (DTE) to the functional-testing services through one
 * COM-registered object, which IDE commands, property pages and external tools call. Most public
 * methods either build a one-shot action object and run it, or forward to a long-lived helper held
 * in a field: the script asset cache, the merged options manager, the property page services, the
 * template manager or the datapool accessor. Init must run first, because it stores the DTE handle
 * and builds the IDE modes, options manager and asset cache that most other methods use. The
 * InitDatastoreProperties, InitScriptProperties, InitTemplateManager and InitDatapoolAccess calls
 * must likewise come before the getters and setters that use the helper they create. Methods that
 * change the current script's assets usually call scriptAssets.Refresh afterwards, so later name
 * and caption queries see the change.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Microsoft.Win32;
using EnvDTE;
using VSLangProj;

using Rational.Test.Ft.VisualStudio.Dialogs;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Services.Ide;
using Rational.Test.Ft.VisualStudio.Launcher;
using Rational.Test.Ft.Application;
using Rational.Test.Ft.VisualStudio.Script;
using Rational.Test.Ft.VisualStudio.SuperScript;
using Rational.Test.Ft.VisualStudio.Assets;
using Rational.Test.Ft.VisualStudio.Map;
using Rational.Test.Ft.VisualStudio.Project;
using Rational.Test.Ft.VisualStudio.Tm;
using Rational.Test.Ft.VisualStudio.DataTransfer;
using Rational.Test.Ft.VisualStudio.Dp;
using Rational.Test.Ft.VisualStudio.Options;
using Rational.Test.Ft.Recorder;
using Rational.Test.Ft.VisualStudio.Cm;
using Rational.Test.Ft.VisualStudio.Log;
using Rational.Test.Ft.VisualStudio.Folder;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Datapool.Access;
using Rational.Test.Ft.Ui;
using Rational.Test.Ft.Util;

// Ensure that to register the COM object, run using the command 'devenv /setup'
namespace Rational.Test.Ft.VisualStudio
{
    /// <summary>
    /// The GUID attribute fixes the COM identity of this class. The class implements the IRftNet,
    /// IRftOptions, IRftProperties and IRftDatapool interfaces, and all four are served by this one
    /// object.
    /// </summary>
    [GuidAttribute("7FA69577-5CF6-4689-8B9C-CC0AE4DDECE0")]
    public class RftNet : IRftNet, IRftOptions, IRftProperties, IRftDatapool
    {
        /// <summary>
        /// This field is static, so every instance shares the DTE handle that the latest Init call
        /// stored. Run, Debug, OpenTemplateInEditor and the reference-management methods
        /// dereference it directly, so Init must have run before any of them.
        /// </summary>
        private static DTE dte;
        /// <summary>
        /// This field is static and is replaced on every Init call. Every option, highlight,
        /// recorder-monitor and IDE-state method below forwards to it.
        /// </summary>
        private static MergedOptionsManager optionsManager;
        /// <summary>
        /// Stays null until InitScriptProperties runs. The script property getters and setters
        /// dereference it without a check.
        /// </summary>
        private ScriptPropertyPageService scriptProperties;
        /// <summary>
        /// Stays null until InitDatastoreProperties runs. The datastore base-class, map and version
        /// methods dereference it without a check.
        /// </summary>
        private DatastorePropertyPageService datastoreProperties;
        /// <summary>
        /// Built from the DTE in Init. It is passed to MergedOptionsManager and also drives the
        /// playback and debug state methods.
        /// </summary>
        private IDEModes ideModes;
        /// <summary>
        /// Created once per Init. It holds the current script context set through UpdateAssets, and
        /// many getters below read from it or step through its First/Next enumerations.
        /// </summary>
        private ScriptAssets scriptAssets;
        /// <summary>
        /// Stays null until InitDatapoolAccess runs. InsertColumn is the only datapool method here
        /// that checks it for null; the others dereference it directly.
        /// </summary>
        private DatapoolAccess datapoolAccess;

        /// <summary>
        /// Must be the first call on this object. The order inside matters: the DTE is stored and
        /// handed to the CM holder before the IDE wrapper and modes are built, and ideModes must
        /// exist before the options manager that receives it.
        /// </summary>
        public void Init( DTE dte )
        {
            RftNet.dte = dte;
            // The CM holder gets the same DTE handle, so CM code outside this class can reach the
            // IDE without a reference to this object.
            CMDTEHolder.GetInstance().SetDTE( dte );
            this.ideModes = new IDEModes( dte );
            // The constructed instance isn't kept here. Later methods reach the IDE wrapper
            // through rational_ide.GetIDE() instead.
            new rational_ide( dte );
            // This passes the ideModes created two lines up, so moving this line above that
            // assignment would hand the options manager a null.
            optionsManager = new MergedOptionsManager( new UIMessage(), ideModes );
            scriptAssets = new ScriptAssets();
            // Registers the VB file maker under the key "vb" with the shared CM file factory, so
            // CM operations on VB files can create the matching file objects.
            Rational.Test.Ft.Cm.FileFactory.GetInstance().Register( "vb", new Rational.Test.Ft.VisualStudio.Cm.FileVBMaker() );
        }

        /* Commands used by batch and external tools */
        public string GetRationalFtArguments( string datastore, string script )
        {
            // A new launcher service with its own message sink and wizard is built on every call.
            // No launcher state carries over between calls.
            ScriptLauncherService launcherService = new ScriptLauncherService( new UIMessage(), new ScriptLauncherWizard() );
            string projectName = datastore;
            // The project name defaults to the full datastore string and is narrowed to its last
            // path segment when FileInfo accepts the path. For example, "C:\work\Proj" yields
            // "Proj".
            try
            {
                // FileInfo throws for a null, empty or malformed path. The catch below then leaves
                // projectName equal to the datastore string as given.
                projectName = new FileInfo( datastore ).Name;
            }
            catch (Exception)
            {
                // if it fails for any reason just use original name
            }
            // The launcher receives the IDE wrapper together with both the full datastore path and
            // the short project name derived above.
            return launcherService.GetRationalFtArguments( rational_ide.GetIDE(), datastore, projectName, script );
        }
        /* commands used inside scripts as well */
        public void Terminate()
        {
            // Terminate acts on the shared IDE wrapper rather than on this object's fields, so
            // these fields keep their values after the call.
            rational_ide.GetIDE().Terminate();
        }
        public bool CreateScript( string datastore, string scriptFile, string language, bool createEmpty, bool fileOverWritten )
        {
            // Returns whatever the action's Run reports. createEmpty and fileOverWritten are
            // passed through to the action unchanged.
            NewScriptAction action = new NewScriptAction( datastore, scriptFile, language, createEmpty, fileOverWritten );
            return action.Run();
        }
        public bool CreateSuperClass( string datastore, string classFile, string language )
        {
            // Builds a base script class in the given datastore and language. The bool result
            // comes straight from the action's Run.
            NewSuperScriptAction action = new NewSuperScriptAction( datastore, classFile, language );
            return action.Run();
        }
        public bool CreateUtilityClass(string datastore, string classFile, string language)
        {
            // Follows the same pattern as CreateSuperClass, but for a utility class. No asset
            // refresh follows either of these calls.
            NewUtilityClassAction action = new NewUtilityClassAction(datastore, classFile, language);
            return action.Run();
        }
        /* commands used inside scripts only */
        public void InsertRecording()
        {
            // The recording is inserted through the DTE, but unlike the VP and test-object inserts
            // below, no asset refresh follows.
            new RecordIntoAction( dte ).Run();
        }
        public void InsertVP()
        {
            new InsertVPAction( dte ).Run();
            // The insert adds a verification point to the current script, so the cache is
            // refreshed for the VP name enumerations to include it.
            scriptAssets.Refresh();
        }
        public void InsertTestObject()
        {
            new InsertTestObjectAction( dte ).Run();
            // The refresh is needed so GetFirstTestObjectName and GetNextTestObjectName list the
            // object just added.
            scriptAssets.Refresh();
        }
        public void InsertDataDrivenCommand()
        {
            // Inserts the data-driven command through the DTE. No asset refresh follows.
            new DatapoolDriverAction( dte ).Run();
        }
        public void InsertAssetAtCursor( string name, bool IsTestObject )
        {
            // IsTestObject selects whether the name is inserted as a test object or as another
            // asset kind, and the refresh afterwards updates the cached lists.
            new InsertAssetAction( dte, name, IsTestObject ).Run();
            scriptAssets.Refresh();
        }
        public void UpdateHelper()
        {
            // The action receives the DTE so it can reach the editor holding the current script.
            new UpdateHelperAction( dte ).Run();
        }
        public void EditApplications()
        {
            // This action, and the enabler, object library and inspector actions below, take no
            // DTE and no script context. Each one is started on its own.
            new ConfigEditAction().Run();
        }
        public void EnableEnvironment()
        {
            new EnablerAction().Run();
        }
        public void ConfigureObjectProperties()
        {
            new ObjectLibraryAction().Run();
        }
        public void Inspect()
        {
            new InspectorAction().Run();
        }
        // Executes the Run command using vs dte automation
        public void Run()
        {
            // Runs the standard Visual Studio command with an empty argument string, so it starts
            // whatever the IDE has set as the startup project.
            dte.ExecuteCommand( "Debug.StartWithoutDebugging", "" );
        }
        // Executes the Debug command using vs dte automation
        public void Debug()
        {
            // Debug.Start attaches the debugger, unlike Run above, which uses the no-debugging
            // variant of the same command.
            dte.ExecuteCommand( "Debug.Start", "" );
        }
        public bool CreateDatastore( String datastoreLocation, String datastoreName, bool fCreate )
        {
            // When fCreate is true, a new datastore is made at the location; when it is false, an
            // existing one is opened. Both branches return their action's Run result.
            if ( fCreate )
            {
                NewDatastoreAction action = new NewDatastoreAction( dte, datastoreLocation, datastoreName );
                return action.Run();
            }
            else
            {
                OpenDatastoreAction action = new OpenDatastoreAction( dte, datastoreLocation, datastoreName );
                return action.Run();
            }
        }
        public void RefreshDatastore( string datastoreLocation, int optionValue )
        {
            // optionValue is passed to the refresh action unchanged. RegisterDatastore builds the
            // same action with 0 and then narrows it with SetRefreshOption.
            RefreshDatastoreAction action = new RefreshDatastoreAction( dte, datastoreLocation, optionValue );
            action.Run();
        }
        public bool CreateMap( string datastore, string mapFile )
        {
            // Returns the action's result. No asset refresh follows, unlike MergeMap below.
            NewMapAction action = new NewMapAction( dte, datastore, mapFile );
            return action.Run();
        }
        public void MergeMap( string datastore, string mapFile )
        {
            MergeMapAction action = new MergeMapAction( dte, datastore, mapFile );
            // The order matters: the merge runs first, then source-control status is refreshed,
            // and then the asset cache is refreshed so map-derived names match the merged file.
            action.Run();
            Automation automation = new Automation(); // call in case user elected to check in
            automation.SourceCodeControlRefreshStatus();
            scriptAssets.Refresh();
        }
        //Datapool commands for building
        public string SelectDatapoolName()
        {
            // Delegates to the asset cache, which holds the current script context.
            return scriptAssets.SelectDatapoolName();
        }

        public void InsertColumn( string variableName, string variableType, int columnInx )
        {
            // When InitDatapoolAccess hasn't run, the insert does nothing instead of throwing.
            if ( datapoolAccess != null )
            {
                datapoolAccess.InsertColumn( variableName, variableType, columnInx );
            }
        }

        public bool CheckDpStruct( string strDatastore, string strOldName, string strNewName )
        {
            // Checks the datapool structure across the old and new names in the given datastore.
            // The result comes from the asset cache.
            return scriptAssets.CheckDpStruct( strDatastore, strOldName, strNewName );
        }

        public void SetStoreDatapool( string dpName )
        {
            // This call and the association, private-datapool and datapool-check methods below all
            // act on the script context that the asset cache currently holds.
            scriptAssets.SetStoreDatapool( dpName );
        }
        public void RemoveDatapoolAssociation()
        {
            scriptAssets.RemoveDatapoolAssociation();
        }
        public bool IsPrivateDatapool( string datapoolName )
        {
            return scriptAssets.IsPrivateDatapool( datapoolName );
        }
        public bool IsDatapool( string datapoolName )
        {
            return scriptAssets.IsDatapool( datapoolName );
        }
        public void AskToDeletePrivateDatapool()
        {
            scriptAssets.AskToDeletePrivateDatapool();
        }
        public bool CreateDatapool( string datastore, string datapoolFile )
        {
            // The action receives the DTE together with the datastore and the datapool file path.
            NewDatapoolAction action = new NewDatapoolAction( dte, datastore, datapoolFile );
            return action.Run();
        }
        public void ExportDatapool( string datastore, string datapoolFile )
        {
            ExportDatapoolAction action = new ExportDatapoolAction( dte, datastore, datapoolFile );
            // The export returns nothing to the caller, and no asset refresh follows.
            action.Run();
        }
        public bool DpAssociateScript( string datastore, string datapoolFile )
        {
            DpAssociateScriptAction action = new DpAssociateScriptAction( dte, datastore, datapoolFile );
            // The result is captured first, so the refresh below runs whether the association
            // succeeded or not.
            bool bOK = action.Run();
            scriptAssets.Refresh();
            return bOK;
        }
        public void EditFile( string datastore, string filename, string mapId, string script )
        {
            // mapId and script are passed along so the action can open the asset in context. No
            // DTE is used.
            OpenAssetAction action = new OpenAssetAction( datastore, filename, mapId, script );
            action.Run();
        }
        public void SetMapDefault( string datastore, string mapFile )
        {
            // mapFile must begin with the datastore path, because the prefix is cut off by length.
            // For example, "C:\ds" and "C:\ds\maps\a.map" give "\maps\a.map", with the leading
            // separator kept.
            String relativePath = mapFile.Substring( datastore.Length );
            Datastore.SetDefaultMapName( datastore, relativePath );
        }
        public void ClearMapDefault( string datastore )
        {
            Datastore.ClearDefaultMapName( datastore );
        }
        public bool IsDefaultMap( string datastore, string mapFile )
        {
            // The stored relative name is appended straight onto the datastore, matching how
            // SetMapDefault cut it off. Both sides are normalised to backslashes and compared
            // ignoring case, so "C:\DS" plus "/maps/a.map" equals "c:\ds\maps\a.map".
            return String.Compare( ( datastore + Datastore.GetDefaultMapName( datastore ) ).Replace( '/', '\\' ), mapFile.Replace( '/', '\\' ), true ) == 0;
        }
        public void OpenTestObject( String testObjectName )
        {
            // The test object, VP and map open calls below resolve names against the asset cache's
            // current script.
            scriptAssets.OpenTestObject( testObjectName );
        }
        public void OpenVP( String vpName )
        {
            scriptAssets.OpenVP( vpName );
        }
        public void OpenMap()
        {
            scriptAssets.OpenMap();
        }
        //SuperClass commands
        public void OpenSuperScript()
        {
            scriptAssets.OpenSuperScript();
        }
        public bool HasSuperScript()
        {
            // Reports on the current script held by the asset cache.
            return scriptAssets.HasSuperScript();
        }
        public String GetFtNetReference()
        {
            // Reads from the install options, not from any state of this object.
            return Services.FtInstallOptions.GetFtNetReference();
        }
        public String AskSuperScriptName()
        {
            return scriptAssets.AskSuperScriptName();
        }
        public void InsertAsCallScript( string datastore, string file, bool isFolder )
        {
            // isFolder tells the action whether file names a folder of scripts or a single script.
            InsertCallScriptAction action = new InsertCallScriptAction( dte, datastore, file, isFolder );
            action.Run();
        }
        public String GetDatapool()
        {
            // Returns the datapool of the current script. OpenDataset falls back to this value
            // when it is given null.
            return scriptAssets.GetDatapool();
        }
        public void CreateLocalDatapool()
        {
            scriptAssets.CreateLocalDatapool();
        }
        public void OpenLog( string logFolderName )
        {
            // The folder name is first resolved to a log file, and that file is then opened.
            LogManager.openLog( LogManager.GetLogFile( logFolderName ) );
        }
        public void OpenComparator( string fileSystemItem )
        {
            // The action takes a single file-system item path. No DTE is involved.
            OpenComparatorAction action = new OpenComparatorAction( fileSystemItem );
            action.Run();
        }
        public void OpenScreenSnapshot( string logFolderName )
        {
            OpenScreenSnapshotAction action = new OpenScreenSnapshotAction( logFolderName );
            action.Run();
        }
        public bool HasActualVP( string logFolderName )
        {
            // These VP queries use static VPManager calls, so their First/Next enumeration state
            // lives in VPManager and not in this object.
            return VPManager.HasActualVP( logFolderName );
        }
        public string GetFirstActualVP( string logFolderName )
        {
            // Starts an enumeration of actual VP names in the log folder. GetNextActualVP
            // continues it without taking the folder again.
            return VPManager.GetFirstActualVPName( logFolderName );
        }
        public string GetNextActualVP()
        {
            return VPManager.GetNextActualVPName();
        }
        public string GetVPNameFromActual( string vpActual )
        {
            return VPManager.GetVPNameFromActual( vpActual );
        }
        public string GetScreenSnapshot( string logFolderName )
        {
            // The snapshot has a fixed file name inside the log folder. For example,
            // "C:\logs\run1" gives "C:\logs\run1\rational_ft_screensnapshot.jpg".
            string fileName = logFolderName + @"\rational_ft_screensnapshot.jpg";
            FileInfo file = new FileInfo( fileName );
            if ( file.Exists )
            {
                // Returns the absolute path when the file exists and null otherwise, so callers
                // must check for null.
                return file.FullName;
            }
            return null;
        }
        public bool HasLog( string logFolderName )
        {
            return LogManager.HasLog( logFolderName );
        }
        public void HighlightTestObject( String testObjectName )
        {
            // The datastore and script name come from the asset cache, so UpdateAssets must have
            // set the current script first.
            HighlightTestObjectAction action =
             new HighlightTestObjectAction( scriptAssets.GetDatastore(), scriptAssets.GetScriptName(), testObjectName );
            action.Run();
        }

        public void InterfaceSummary(string testObjectName)
        {
            InterfaceSummaryAction action =
             new InterfaceSummaryAction( scriptAssets.GetDatastore(), scriptAssets.GetScriptName(), testObjectName );
            action.Run();
        }

        public void UpdateAssets( string datastore, string script )
        {
            // Sets the script context that the name, caption and enumeration getters below read.
            scriptAssets.Update( dte, datastore, script );
        }
        public void UpdateAssociatedScripts( string datastore, string datapoolFile, string oldName, string newName )
        {
            // Renames references in the scripts associated with the datapool, and then refreshes
            // the cache so the new name shows up.
            DpUpdateAssociateScriptAction action = new DpUpdateAssociateScriptAction( dte, datastore, datapoolFile, oldName, newName );
            action.Run();
            scriptAssets.Refresh();
        }
        public bool IsScript()
        {
            // Answers for the script context last set through UpdateAssets.
            return scriptAssets.IsScript();
        }
        public String GetDatapoolCaption()
        {
            // This caption getter and the ones that follow read the cached script context and
            // never touch the DTE.
            return scriptAssets.GetDatapoolCaption();
        }
        public String GetMapCaption()
        {
            return scriptAssets.GetMapCaption();
        }
        public String GetScriptHelperCaption()
        {
            return scriptAssets.GetScriptHelperCaption();
        }
        public String GetSuperScriptCaption()
        {
            return scriptAssets.GetSuperScriptCaption();
        }
        public String GetScriptName()
        {
            return scriptAssets.GetScriptName();
        }
        public String GetDatapoolName()
        {
            return scriptAssets.GetDatapoolName();
        }
        public String GetFirstVPName()
        {
            // Starts an enumeration of the current script's VP names. GetNextVPName continues from
            // the position kept inside the asset cache.
            return scriptAssets.GetFirstVPName();
        }
        public String GetNextVPName()
        {
            return scriptAssets.GetNextVPName();
        }
        public String GetFirstTestObjectName()
        {
            // Works as the VP pair does. Callers step through names with GetNextTestObjectName
            // until the cache ends the list.
            return scriptAssets.GetFirstTestObjectName();
        }
        public String GetNextTestObjectName()
        {
            return scriptAssets.GetNextTestObjectName();
        }
        public String GetRole( String testObjectName )
        {
            // Looks up the role of the named test object in the current script's assets.
            return scriptAssets.GetRole( testObjectName );
        }
        public void AddSelectedTestObjectName( String name )
        {
            // This call, AddSelectedVPName and AddPrivateDatapool build up a selection in the
            // asset cache. DeleteSelectedAssets acts on that selection, and ClearSelectedAssets
            // empties it.
            scriptAssets.AddSelectedTestObjectName( name );
        }
        public void AddPrivateDatapool()
        {
            scriptAssets.AddPrivateDatapool();
        }
        public void AddSelectedVPName( String name )
        {
            scriptAssets.AddSelectedVPName( name );
        }
        public void ClearSelectedAssets()
        {
            scriptAssets.ClearSelectedAssets();
        }
        public bool DeleteSelectedAssets()
        {
            // The action receives the whole asset cache, including the selection built up above.
            DeleteAssetAction action = new DeleteAssetAction( scriptAssets );
            if ( action.Run() )
            {
                // Refreshes only when the delete reports success; on failure the cache is left as
                // it was and false is returned.
                scriptAssets.Refresh();
                return true;
            }
            return false;
        }
        public void RenameAsset( String oldName, String newName, bool isTestObject )
        {
            // The datastore and script come from the current context, and isTestObject tells the
            // action which kind of asset to rename.
            RenameAssetAction action = new RenameAssetAction( dte, scriptAssets.GetDatastore(), scriptAssets.GetScriptName(), isTestObject );
            action.RenameAsset( oldName, newName );
            // The refresh runs after every rename, whatever the outcome of RenameAsset.
            scriptAssets.Refresh();
        }

        public bool DeleteLog(string log)
        {
            // Returns LogManager's result for removing the log's assets.
            return LogManager.RemoveLogAssets(log);
        }

        //Project level commands
        public bool DeleteFile( string file, DeleteHow eHow )
        {
            // Reads the attributes so a folder can be told apart from a file.
            FileInfo info = new FileInfo( file );
            FileAttributes attr = info.Attributes;
            // When the Directory bit is set, the path is deleted as a folder. Otherwise it is
            // treated as a test file. eHow usually comes from GetDeleteHow.
            if ( (attr & FileAttributes.Directory) != 0 )
            {
                return new DeleteAction( file, EClass.FOLDER, eHow ).Run();
            }
            return new DeleteAction( file, EClass.TESTFILE, eHow ).Run();
        }

        public bool RenameScript(string scriptFile, string newScriptFile)
        {
            // Renames using the test-script class. RenameProject and RenameFile use the same
            // action with other EClass values.
            return new RenameAction(scriptFile, newScriptFile, EClass.TESTSCRIPT).Run();
        }
        public bool CheckoutOnDemand(string filename)
        {
            CheckoutOnDemandAction action = new CheckoutOnDemandAction(filename);
            // The result comes from IsCheckedOut after the run, not from run itself.
            // SetTemplateText relies on this bool.
            action.run();
            return action.IsCheckedOut();
        }
        public bool CopyScript(string scriptFile, string newScriptFile)
        {
            // Copies with the test-script class, while CopyFile below copies the same way with the
            // test-file class.
            return new CopyAction(scriptFile, newScriptFile, EClass.TESTSCRIPT).Run();
        }
        public bool CopyFile(string filename, string newFileName)
        {
            return new CopyAction(filename, newFileName, EClass.TESTFILE).Run();
        }
        public void DisableClearCaseIntegration()
        {
            // This acts on the process-wide CM singleton, so the change applies to every caller of
            // GetInstance and not only to this object.
            Rational.Test.Ft.Cm.ClearCase.GetInstance().SetCMInterface(2);
        }
        public bool IsClearCaseRunning()
        {
            return Rational.Test.Ft.Cm.ClearCase.GetInstance().IsClearCaseRunning();
        }
        public void ShowPendingCheckins( bool bShow )
        {
            // A fresh Automation object is made on each call. Visibility is not stored here, so
            // IsPendingCheckinsVisible asks a new instance as well.
            Automation automation = new Automation();
            automation.ShowPendingCheckins( bShow );
        }

        public bool IsPendingCheckinsVisible()
        {
            Automation automation = new Automation();
            return automation.IsPendingCheckinsVisible();
        }

        public bool RenameProject( string sOldProject, string sNewProject )
        {
            // Renames a whole datastore by using the datastore class with the same rename action.
            return new RenameAction( sOldProject, sNewProject, EClass.TESTDATASTORE ).Run();
        }
        public bool RenameFile( string oldFile, string newFile )
        {
            // The result is captured before the refresh so the cache is updated whether the rename
            // succeeded or not.
            bool bOK = new RenameAction( oldFile, newFile, EClass.TESTFILE ).Run();
            scriptAssets.Refresh();
            return bOK;
        }
        public bool DeleteScript( string file, DeleteHow eHow )
        {
            // Deletes a file using the test-script class and the caller's delete mode.
            return new DeleteAction( file, EClass.TESTSCRIPT, eHow ).Run();
        }
        public DeleteHow GetDeleteHow( string file )
        {
            // Returns the delete mode for the file, which callers pass to DeleteFile or
            // DeleteScript as eHow.
            return new CanDeleteAction( file ).Run();
        }
        public String GetScriptText( int labelWidth, String fontName, float size )
        {
            // Returns the current script's text, with the label width and font passed through to
            // the asset cache.
            return scriptAssets.GetScriptText( labelWidth, fontName, size );
        }

        public void SelectCurrentItem()
        {
            // Uses the current script name so the action can sync the selection with the editor.
            SynchronizeWithEditorAction action = new SynchronizeWithEditorAction( dte, scriptAssets.GetScriptName() );
            action.Run();
        }
        /* Special commands used for externals */
        /* State commands */
        public void SetToPlaybackMode()
        {
            // This state method and the two below change the IDE modes object that Init built and
            // shared with the options manager.
            this.ideModes.SetToPlayback();
        }
        public void SetDebug( bool isDebug )
        {
            this.ideModes.SetDebug( isDebug );
        }
        public void SetToAfterPlaybackMode()
        {
            this.ideModes.SetToAfterPlayback();
        }
        public void VerifyTestFolderName( string name, string lang )
        {
            // The verification methods return nothing, so the outcome of each check comes only
            // from the static Verify method it calls.
            NewFolderAction.VerifyTestFolderName( name, lang );
        }
        public void VerifyScriptName( string datastore, string name, string lang )
        {
            NewScriptAction.VerifyScriptName( datastore, name, lang );
        }
        public void VerifyDatapoolName( string datastore, string name, string lang )
        {
            NewDatapoolAction.VerifyDatapoolName( datastore, name, lang );
        }
        public bool EnsureAppToolClosed()
        {
            // Passes a fresh message sink and the literal 0 through to the service, and returns
            // its bool.
            return AppToolService.EnsureAppToolClosed( new UIMessage(), 0 );
        }
        /// <summary>
        /// Runs two one-time enablement steps. The first is gated by a preference and an install
        /// timestamp, the second by the default value of a merged option.
        /// </summary>
        public void EnableDefaultEnvironments()
        {
            PreferenceStore store = PreferenceStore.GetPreferenceStore();
            String preferenceName = "DefaultJREIsEnabled";
            // The stored preference is negated, so this flag is true while the preference reads
            // false. The JRE action then runs until the preference has been set to true.
            bool jreIsEnabled = !store.GetBoolean( preferenceName );

            String timestampPref = "RFT_InstallTimestamp";
            String previousTimestamp = store.GetString( timestampPref );
            String timestamp = this.GetInstallTimestamp();
            // A missing stored timestamp, or one differing from the core jar's current write time,
            // counts as a new install. For example, a stored "0" next to a current value of
            // "6381…" forces the action to run again.
            bool isNewInstall = previousTimestamp == null || !timestamp.Equals( previousTimestamp );

            // Runs the JRE step when the preference is false or the install changed. In either
            // case both preferences are then rewritten, so the next call skips it until the jar
            // changes again.
            if ( jreIsEnabled || isNewInstall )
            {
                new EnableDefaultJREAction().Run();
                store.SetValue( preferenceName, true );
                store.SetValue( timestampPref, timestamp );
            }

            MergedOption option = MergedOptions.GetOption( "rt.enable_default_environments" );
            // The cast expects the option's default value to be a boxed bool. Any other type
            // throws InvalidCastException.
            bool optionIsEnabled = (bool) option.GetDefaultValue();

            // After it runs once, the default is overridden to false and stored, so later calls
            // skip the action until that override is removed.
            if ( optionIsEnabled )
            {
                new EnableDefaultEnvironmentsAction().Run();
                option.OverrideDefaultValue( false );
                MergedOptions.Store();
            }
        }
        /// <summary>
        /// Turns the core jar's last write time into a string that EnableDefaultEnvironments
        /// compares with the stored timestamp.
        /// </summary>
        private String GetInstallTimestamp()
        {

            FileInfo core = new FileInfo( Rational.Test.Ft.Sys.OperatingSystem.GetIvoryInstall() + @"\rational_ft_core.jar" );
            // A missing jar gives 0 ticks, so the timestamp becomes "0". Any later appearance of
            // the jar then looks like a new install.
            long ticks = core.Exists ? core.LastWriteTime.Ticks : 0;
            // Concatenation with the empty string formats the long tick count as a decimal string.
            return "" + ticks;
        }
        public void RegisterDatastore( String datastore, String logicalName, bool register )
        {
            // When register is true, the datastore is registered under logicalName. When it is
            // false, it is unregistered, and logicalName is not used.
            if ( register )
            {
                RegisterDatastoreAction action = new RegisterDatastoreAction( datastore, logicalName );
                action.Run();
            }
            else
            {
                UnRegisterDatastoreAction action = new UnRegisterDatastoreAction( datastore );
                action.Run();
            }
            // After registering or unregistering, the datastore is refreshed so its state reflects
            // the change. Option value 0 plus the explicit SetRefreshOption(O_UPDATE_TM_ASSOC,
            // false) determine what the refresh covers.
            RefreshDatastoreAction refresh = new RefreshDatastoreAction( dte, datastore, 0 );
            refresh.SetRefreshOption( RefreshDatastoreAction.O_UPDATE_TM_ASSOC, false );
            refresh.Run();

        }
        public bool IsTestManagerInstalled()
        {
            // The TestManager checks below are static, except the login check, which goes through
            // the instance.
            return TestManager.IsTestManagerInstalled();
        }
        public bool IsLoggedIn()
        {
            TestManager tm = TestManager.GetInstance();
            // GetInstance may return null, and that case counts as not logged in instead of
            // throwing.
            return tm != null && tm.IsLoggedIn();
        }
        public bool CanDatastoreBeRegistered( String datastore )
        {
            return TestManager.CanDatastoreBeRegistered( datastore );
        }
        public bool CanDatastoreBeUnRegistered( String datastore )
        {
            return TestManager.CanDatastoreBeUnRegistered( datastore );
        }
        public void Import( String datastore )
        {
            // Import and Export each take only the datastore path and return nothing.
            ImportAction action = new ImportAction( datastore );
            action.Run();
        }
        public void Export( String datastore )
        {
            ExportAction action = new ExportAction( datastore );
            action.Run();
        }
        public String GetProjectName( String datastore )
        {
            // These lookups are static on the property page service, so they work without
            // InitDatastoreProperties.
            return DatastorePropertyPageService.GetProjectName( datastore );
        }
        public String GetProjectPath( String datastore )
        {
            return DatastorePropertyPageService.GetProjectPath( datastore );
        }
        public String GetScriptSourceUID( String datastore )
        {
            // Returns the UID that GetScriptSourceName and GetScriptSourcePath take as their
            // argument.
            return DatastorePropertyPageService.GetScriptSourceUID( datastore );
        }
        public String GetScriptSourceName( String srcUID )
        {
            return TestManager.GetInstance().GetScriptSourceNameByUID( srcUID );
        }
        public String GetScriptSourcePath( String srcUID )
        {
            return TestManager.GetInstance().GetScriptSourcePathByUID( srcUID );
        }
        public void LoadColorPrefs()
        {
            // Loads the color preferences into UIColor. SetColor and GetColor act on those values,
            // and SaveColorPrefs writes them back.
            UIColor.Load();
        }
        public void SetColor( string key, Byte red, Byte green, Byte blue )
        {
            // FromArgb with three components makes an opaque color, with alpha 255.
            Color color = Color.FromArgb( red, green, blue );
            UIColor.SetColor( key, color );
        }
        public void GetColor( string key, out Byte red, out Byte green, out Byte blue )
        {
            // Only the red, green and blue channels are returned, and alpha is dropped.
            Color color = UIColor.GetColor( key );
            red = color.R;
            green = color.G;
            blue = color.B;
        }
        public void GetDefaultColor( string key, out Byte red, out Byte green, out Byte blue )
        {
            // Returns the default color for the key in the same three-channel form, without
            // changing the current value.
            Color color = UIColor.GetDefaultColor( key );
            red = color.R;
            green = color.G;
            blue = color.B;
        }
        public void SaveColorPrefs()
        {
            UIColor.Save();
        }
        public String GetCategoryDescription( String category )
        {
            // The option methods from here down all forward to the static options manager built in
            // Init.
            return optionsManager.GetCategoryDescription( category );
        }
        public String GetFirstOptionName( String category )
        {
            // Starts enumerating the options of a category. GetNextOptionName continues from the
            // position kept inside the options manager.
            return optionsManager.GetFirstOptionName( category );
        }
        public String GetNextOptionName()
        {
            return optionsManager.GetNextOptionName();
        }
        public int GetOptionType()
        {
            // Takes no option name, so the type, label, value and default getters report on
            // whichever option the manager's enumeration currently holds.
            return optionsManager.GetOptionType();
        }
        public String GetLabel()
        {
            return optionsManager.GetLabel();
        }
        public Object GetValue()
        {
            return optionsManager.GetValue();
        }
        public Object GetDefault()
        {
            return optionsManager.GetDefault();
        }
        /// <summary>
        /// Enumerates legal values for the option the manager currently holds, using the same
        /// First/Next pattern as the option names.
        /// </summary>
        public String GetFirstLegalValue()
        {
            return optionsManager.GetFirstLegalValue();
        }
        public String GetNextLegalValue()
        {
            return optionsManager.GetNextLegalValue();
        }
        public void RestoreDefaultValue( String option )
        {
            // Acts on a named option, unlike the getters above. Changes are persisted by a
            // separate Store call.
            optionsManager.RestoreDefaultValue( option );
        }
        public bool IsDefaultValueOverridden( String option )
        {
            return optionsManager.IsDefaultValueOverridden( option );
        }
        public void OverrideDefaultValue( String option, Object optionvalue )
        {
            optionsManager.OverrideDefaultValue( option, optionvalue );
        }
        public String ValidateValue( string option, string optionvalue )
        {
            // Returns a string from the manager for the given option and candidate value.
            return optionsManager.ValidateValue( option, optionvalue );
        }
        public void Store()
        {
            // Persists the changes made to the options manager through the calls above.
            optionsManager.Store();
        }
        public void ScriptAssureUpdateAdvValues( Int32 recognitionValue, Int32 warningValue, out Int32 recogThresholdValue, out Int32 recogLastChanceValue, out Int32 recogAmbiguousValue, out Int32 recogWarningValue )
        {
            // Converts two standard values into four advanced recognition values, returned through
            // the out parameters.
            optionsManager.ScriptAssureUpdateAdvValues( recognitionValue, warningValue, out recogThresholdValue, out recogLastChanceValue, out recogAmbiguousValue, out recogWarningValue );
        }
        public void ScriptAssureUpdateStdValues( out Int32 recognitionValue, out Int32 warningValue, Int32 recogThresholdValue, Int32 recogLastChanceValue, Int32 recogAmbiguousValue, Int32 recogWarningValue, out bool recognitionEnabled, out bool warningEnabled )
        {
            // Performs the reverse conversion: the four advanced values come in, and two standard
            // values plus their two enabled flags go out.
            optionsManager.ScriptAssureUpdateStdValues( out recognitionValue, out warningValue, recogThresholdValue, recogLastChanceValue, recogAmbiguousValue, recogWarningValue, out recognitionEnabled, out warningEnabled );
        }
        public String ScriptAssureGetErrorText( Int32 number )
        {
            // Maps an error number to its text through the options manager.
            return optionsManager.ScriptAssureGetErrorText( number );
        }
        /* special colors */
        public void SetHighlightValues( Byte red, Byte green, Byte blue, Int32 borderWidth, Int32 flashSpeed, Int32 displayTime )
        {
            // The highlight color is passed as separate bytes along with the border width, flash
            // speed and display time. The getters return the same six values.
            optionsManager.SetHighlightValues( red, green, blue, borderWidth, flashSpeed, displayTime );
        }
        public void GetHighlightValues( out Byte red, out Byte green, out Byte blue, out Int32 borderWidth, out Int32 flashSpeed, out Int32 displayTime )
        {
            optionsManager.GetHighlightValues( out red, out green, out blue, out borderWidth, out flashSpeed, out displayTime );
        }
        public void GetDefaultHighlightValues( out Byte red, out Byte green, out Byte blue, out Int32 borderWidth, out Int32 flashSpeed, out Int32 displayTime )
        {
            optionsManager.GetDefaultHighlightValues( out red, out green, out blue, out borderWidth, out flashSpeed, out displayTime );
        }
        /* special colors */
        public bool IsMonitorVisibleDuringPlayback( out bool visibleDefault )
        {
            // Returns the current setting, and reports the default through visibleDefault in the
            // same call.
            return optionsManager.IsMonitorVisibleDuringPlayback( out visibleDefault );
        }
        public void SetMonitorVisibleDuringPlayback( bool visible )
        {
            optionsManager.SetMonitorVisibleDuringPlayback( visible );
        }
        public void SetRecorderMonitorValues( bool displayRecorderToolbarOnly, bool includeTimeStampInTheMessage, bool showHelpOnStartup, Byte rError, Byte gError, Byte bError, Byte rWarning, Byte gWarning, Byte bWarning, Byte rInfo, Byte gInfo, Byte bInfo, Int32 messageLevelFilter )
        {
            // The recorder monitor colors travel as byte triples for error, warning and info, in
            // that order, for both the getter and the setter.
            optionsManager.SetRecorderMonitorValues( displayRecorderToolbarOnly, includeTimeStampInTheMessage, showHelpOnStartup, rError, gError, bError, rWarning, gWarning, bWarning, rInfo, gInfo, bInfo, messageLevelFilter );
        }
        public void GetRecorderMonitorValues( out bool displayRecorderToolbarOnly, out bool includeTimeStampInTheMessage, out bool showHelpOnStartup, out Byte rError, out Byte gError, out Byte bError, out Byte rWarning, out Byte gWarning, out Byte bWarning, out Byte rInfo, out Byte gInfo, out Byte bInfo, out Int32 messageLevelFilter )
        {
            optionsManager.GetRecorderMonitorValues( out displayRecorderToolbarOnly, out includeTimeStampInTheMessage, out showHelpOnStartup, out rError, out gError, out bError, out rWarning, out gWarning, out bWarning, out rInfo, out gInfo, out bInfo, out messageLevelFilter );
        }
        public void GetDefaultRecorderMonitorValues( out bool displayRecorderToolbarOnly, out bool includeTimeStampInTheMessage, out bool showHelpOnStartup, out Byte rError, out Byte gError, out Byte bError, out Byte rWarning, out Byte gWarning, out Byte bWarning, out Byte rInfo, out Byte gInfo, out Byte bInfo, out Int32 messageLevelFilter )
        {
            optionsManager.GetDefaultRecorderMonitorValues( out displayRecorderToolbarOnly, out includeTimeStampInTheMessage, out showHelpOnStartup, out rError, out gError, out bError, out rWarning, out gWarning, out bWarning, out rInfo, out gInfo, out bInfo, out messageLevelFilter );
        }
        public void GetAutomaticEnablement( out bool automaticEnablement )
        {
            // Reads the raw option default and casts it to bool. A stored value of any other type
            // throws InvalidCastException.
            automaticEnablement = (bool) OptionDefaults.Get( "rt.automatic_enablement" );
        }
        public void SetAutomaticEnablement( bool automaticEnablement )
        {
            // Store is called immediately, so the change is persisted without a separate Store
            // call.
            OptionDefaults.Set( "rt.automatic_enablement", automaticEnablement );
            OptionDefaults.Store();
        }
        public void GetDefaultAutomaticEnablement( out bool automaticEnablement )
        {
            automaticEnablement = (bool) OptionDefaults.Get( "rt.automatic_enablement" );
        }
        /* IDE states */
        public void SetIDEStateValues( Int32 run, Int32 record, Int32 debug )
        {
            // The run, record and debug state values pass straight through to the options manager.
            optionsManager.SetIDEStateValues( run, record, debug );
        }
        public void GetIDEStateValues( out Int32 run, out Int32 record, out Int32 debug )
        {
            optionsManager.GetIDEStateValues( out run, out record, out debug );
        }
        public void GetIDEStateDefaults( out Int32 run, out Int32 record, out Int32 debug )
        {
            optionsManager.GetIDEStateDefaults( out run, out record, out debug );
        }

        // externals related to test manager log
        public void GetTmLogTypeWarning( out bool bValue )
        {
            PreferenceStore store = PreferenceStore.GetPreferenceStore();
            // Reads the warning flag straight from the shared preference store, with no options
            // manager involved.
            bValue = store.GetBoolean( "Tm.Log.Type.Warning" );
        }

        // externals related to test manager log
        public void SetTmLogTypeWarning( bool bValue )
        {
            PreferenceStore store = PreferenceStore.GetPreferenceStore();
            // Writes to the same preference key that GetTmLogTypeWarning reads.
            store.SetValue( "Tm.Log.Type.Warning", bValue );
        }

        /* templates commands */
        public void InitTemplateManager( string datastore, string language )
        {
            // Replaces any earlier template manager, so the template calls below act on the
            // datastore and language given here.
            templateManager
                = new TemplateManager( datastore, language );

        }
        public String GetFirstTemplateType()
        {
            // Starts enumerating template types. GetNextTemplateType continues from the position
            // kept inside the template manager.
            return templateManager.GetFirstTemplateType();
        }
        public String GetNextTemplateType()
        {
            return templateManager.GetNextTemplateType();
        }
        public String GetTemplateText( String type )
        {
            return templateManager.GetTemplateText( type );
        }
        public void SetTemplateText( String type, String content )
        {

            //get template File
            FileInfo file = templateManager.GetTemplateFile( type );
            // The file is checked out first, and the template is written only when that checkout
            // reports success. Otherwise nothing is stored.
            if ( CheckoutOnDemand( file.FullName ) )
            {
                templateManager.StoreTemplate( file, content );
            }

        }
        public String GetDefaultTemplateText( String type )
        {
            // Returns the default text for the type, leaving the stored template unchanged.
            return templateManager.GetDefaultTemplateText( type );
        }
        public void OpenTemplateInEditor( String type )
        {
            //get template File
            FileInfo file = templateManager.GetTemplateFile( type );
            // Opens the template file in the primary view through the DTE and makes the new window
            // visible.
            dte.OpenFile( EnvDTE.Constants.vsViewKindPrimary, file.FullName ).Visible = true;
        }
        /// <summary>
        /// Declared after the methods that use it. It stays null until InitTemplateManager runs.
        /// </summary>
        private TemplateManager templateManager;
        /* Property pages */
        public void InitDatastoreProperties( string datastore )
        {
            // Replaces the datastore property service that the datastore getters and setters below
            // read.
            datastoreProperties = new DatastorePropertyPageService( datastore );
        }

        public void InitScriptProperties( string datastore, string script )
        {
            // Binds the script property service to one datastore and script. Later script property
            // calls apply to that pair.
            scriptProperties = new ScriptPropertyPageService( datastore, script );
        }

        public void InitDatapoolAccess()
        {
            // Creates the accessor that the datapool methods use. Until this runs, only
            // InsertColumn tolerates its absence.
            datapoolAccess = new DatapoolAccess();
        }
        public String AskTestObjectMapName( string datastore, string suggested )
        {
            SelectMapDialog selectMap = new SelectMapDialog();
            // A fresh dialog is shown on each call, and its answer is returned directly.
            return selectMap.AskForMapName( datastore, suggested );
        }

        public String AskBaseClassName( string datastore, String language, String suggested, bool forDatastore )
        {
            SelectHelperSuperclassDialog selectClass = new SelectHelperSuperclassDialog();
            // The dialog receives the datastore, language and suggested name.
            return selectClass.AskForBaseClassName( datastore, language, suggested );
        }
        public String AskTestDatapoolName( string datastore, String suggested, bool forDatastore )
        {
            SelectDatapoolDialog selectPool = new SelectDatapoolDialog();
            // The dialog receives the datastore and the suggested datapool name.
            return selectPool.AskForDatapoolName( datastore, suggested );
        }

        public String GetDefaultDatastoreBaseClassName()
        {
            // Returns the datastore's default helper superclass, as opposed to the currently set
            // one returned below.
            return datastoreProperties.GetDefaultHelperSuperClass();

        }

        public String GetDatastoreBaseClassName()
        {
            return datastoreProperties.GetHelperSuperClass();
        }

        public void SetDatastoreBaseClassName( string name )
        {
            datastoreProperties.SetHelperSuperClass( name );
        }

        public String GetDefaultDatastoreMapName()
        {
            return datastoreProperties.GetDefaultMapName();
        }

        public String GetDatastoreMapName()
        {
            // Resolves which map applies to the datastore, falling back to the default map when no
            // other map is stored or the stored one is missing from disk.
            string defaultMap = datastoreProperties.GetDefaultMapName();
            string datastore = datastoreProperties.GetDatastore();
            string ds_default = Datastore.GetDefaultMapName( datastore );
            // A missing or empty stored name falls back to the default map.
            if ( ds_default == null || ds_default.Equals( "" ) )
            {
                ds_default = defaultMap;
            }
            // When the stored name equals the default, the default is returned without checking
            // the disk.
            if ( ds_default.Equals( defaultMap ) )
            {
                return defaultMap;
            }
            // The stored name starts with a separator, so it is trimmed before joining. For
            // example, "C:\ds" and "\maps\a.map" give "C:\ds\maps\a.map".
            String fileName = datastore + @"\" + ds_default.Trim( '\\' );
            FileInfo file = new FileInfo( fileName );
            if ( file.Exists )
            {
                // Returns the stored form, with its leading separator, and not the absolute path
                // built above.
                return ds_default;
            }
            // The stored map no longer exists, so the setting is cleared before the default is
            // returned. Later calls then skip this check.
            Datastore.ClearDefaultMapName( datastore );
            return defaultMap;
        }

        public void SetDatastoreMapName( string map )
        {
            string datastore = datastoreProperties.GetDatastore();
            // A null map, an empty map, or the default map's name all clear the stored setting
            // instead of storing a value. The default comparison uses == and is case-sensitive.
            if ( map == null || map == datastoreProperties.GetDefaultMapName() || map == "" )
            {
                Datastore.ClearDefaultMapName( datastore );
            }
            else
            {
                // Normalises to a single leading separator. For example, "maps\a.map\" becomes
                // "\maps\a.map", the form that GetDatastoreMapName and IsDefaultMap expect.
                map = @"\" + map.Trim( '\\' );
                Datastore.SetDefaultMapName( datastore, map );
            }
        }
        public String GetDatastoreVersion()
        {
            // Returns the version reported by the datastore property service.
            return datastoreProperties.GetDatastoreVersion();
        }

        public void SetScriptProperties( String superclass, String testdatapool )
        {
            // Sets the superclass and test datapool for the script bound in InitScriptProperties.
            scriptProperties.SetScriptProperties( superclass, testdatapool );
        }
        public void GetScriptProperties( out String superclass, out String datapool, out String map )
        {
            // All three values come from the script property service bound in
            // InitScriptProperties.
            superclass = scriptProperties.GetHelperSuperClass();
            datapool = scriptProperties.GetDatapoolName();
            map = scriptProperties.GetMapName();
        }

        public String GetDefaultScriptBaseClassName()
        {
            return scriptProperties.GetDefaultHelperSuperClass();
        }

        public String GetIteratorClass()
        {
            // The iterator class getter and setter act on the same script property service.
            return scriptProperties.GetIteratorClass();
        }

        public void SetIteratorClass( String iteratorclass )
        {
            scriptProperties.SetIteratorClass( iteratorclass );
        }
        public String GetDefaultDatapoolName()
        {
            return scriptProperties.GetDefaultDatapool();
        }
        public void SetDatastoreProperties( String datastoreLocation, String datastoreName )
        {
            // Asks the DTE for the VB projects collection. The loop acts only on the first project
            // belonging to the datastore.
            Projects projects = (Projects) dte.GetObject( "VBProjects" );
            foreach ( EnvDTE.Project project in projects )
            {
                // IsProjectOf decides whether the project belongs to the datastore location.
                if ( rational_ide.IsProjectOf( project.FullName, datastoreLocation ) )
                {
                    try
                    {
                        // Spaces in the datastore name become underscores. For example, "My Tests"
                        // becomes "My_Tests". A project without this property is skipped without
                        // error.
                        project.Properties.Item( "RootNamespace" )
                            .Value = datastoreName.Replace( " ", "_" );
                    }
                    catch ( Exception )
                    {
                        // this property apparently doesn't exist
                    }
                    // The project's Object is cast to the VB project model to reach its references
                    // collection.
                    VSProject vsProject = (VSProject) project.Object;

                    // The customization assemblies are added first, and the install-directory
                    // assemblies after them.
                    string[] assemblies = ScriptCompile.GetCustomizationAssemblies();
                    for ( int i = 0; i < assemblies.Length; ++i )
                    {
                        Reference reference = vsProject.References.Add( assemblies[ i ] );
                        // CopyLocal is cleared so the assembly is referenced in place and not
                        // copied into the project output.
                        reference.CopyLocal = false;
                    }

                    assemblies = ScriptCompile.GetInstallDirAssemblies();
                    for ( int i = 0; i < assemblies.Length; ++i )
                    {
                        Reference reference = vsProject.References.Add( assemblies[ i ] );
                        reference.CopyLocal = false;
                    }
                    // Stops after the first matching project, so only one project per datastore is
                    // updated.
                    break;
                }
            }
        }

        public void ResetReferences( string datastoreLocation )
        {
            // Rebuilds the references of the datastore's project: first it drops references whose
            // files are gone, then it re-adds any required assembly that is missing.
            Projects projects = (Projects) dte.GetObject( "VBProjects" );
            foreach ( EnvDTE.Project project in projects )
            {
                if ( rational_ide.IsProjectOf( project.FullName, datastoreLocation ) )
                {
                    VSProject vsProject = (VSProject) project.Object;
                    // References is indexed from 1 here. Removing an item shifts later items down,
                    // so the index steps back to check the item that took its place, and the Count
                    // bound is re-read on each iteration.
                    for ( int i = 1; i <= vsProject.References.Count; ++i )
                    {
                        Reference reference = vsProject.References.Item( i );
                        // A reference whose path no longer exists on disk is removed.
                        if ( !new FileInfo( reference.Path ).Exists )
                        {
                            reference.Remove();
                            --i;
                        }
                    }

                    string[] assemblies = ScriptCompile.GetCustomizationAssemblies();
                    for ( int i = 0; i < assemblies.Length; ++i )
                    {
                        // Find is checked before Add, so a required assembly that is already
                        // referenced is left alone. This differs from SetDatastoreProperties,
                        // which adds without checking.
                        Reference reference = vsProject.References.Find( assemblies[ i ] );
                        if ( reference == null )
                        {
                            reference = vsProject.References.Add( assemblies[ i ] );
                            // As in SetDatastoreProperties, added references point at the
                            // installed assembly and are not copied locally.
                            reference.CopyLocal = false;
                        }
                    }

                    assemblies = ScriptCompile.GetInstallDirAssemblies();
                    for ( int i = 0; i < assemblies.Length; ++i )
                    {
                        Reference reference = vsProject.References.Find( assemblies[ i ] );
                        if ( reference == null )
                        {
                            reference = vsProject.References.Add( assemblies[ i ] );
                            reference.CopyLocal = false;
                        }
                    }
                    // Only the first matching project is processed.
                    break;
                }
            }
        }
        // Close the driver client
        public void CloseDatastore( String datastoreLocation )
        {
            // The client is closed by datastore location, through a static manager.
            FtClientManager.CloseClient( datastoreLocation );
        }

        // Load the datapool param from the file
        public void LoadDatapool( String datapoolFile )
        {
            // This method and every datapool method below except InsertColumn dereference
            // datapoolAccess, so InitDatapoolAccess must run first.
            datapoolAccess.LoadDatapool( datapoolFile );
        }
        // Unload the datapool data
        public void UnloadDatapool( String datapoolFile )
        {
            datapoolAccess.UnloadDatapool( datapoolFile );
        }
        // Get the Col and Row count
        public void GetDatapoolParam( out int ColCount, out int RowCount )
        {
            // Returns the column and row counts of the loaded datapool through out parameters.
            datapoolAccess.GetDatapoolParam( out ColCount, out RowCount );
        }

        // Get the Column Name given the index
        public String GetColumnName( int ColumnInx )
        {
            // Takes a column index that the accessor interprets.
            return datapoolAccess.GetColumnName( ColumnInx );
        }
        // Set the Column name
        public void SetColumnName( int ColumnInx, String sColumnName )
        {
            datapoolAccess.SetColumnName( ColumnInx, sColumnName );
        }
        // Set the Suggested Class name
        public void SetSuggestedClassName( int ColumnInx, String sColumnName )
        {
            datapoolAccess.SetSuggestedClassName( ColumnInx, sColumnName );
        }
        // Return the number of Variable in the datapool
        public int GetVariableCount()
        {
            return datapoolAccess.GetVariableCount();
        }
        // Return the number of records in the datapool
        public int GetRecordCount()
        {
            return datapoolAccess.GetRecordCount();
        }
        // Return the number of defined cell in a row
        public int GetCellCount( int RowInx )
        {
            return datapoolAccess.GetCellCount( RowInx );
        }
        // Return the value at the row and cell position
        public Object GetCellValue( int RowInx, int CellInx, int nTypeInx )
        {
            // nTypeInx is passed through alongside the row and cell indices.
            return datapoolAccess.GetCellValue( RowInx, CellInx, nTypeInx );
        }
        // Set the value at the row and cell position
        public void SetCellValue( int RowInx, int CellInx, int nTypeInx, Object cellValue )
        {
            // The change is written to the file only when SaveData or SaveDataAs is called.
            datapoolAccess.SetCellValue( RowInx, CellInx, nTypeInx, cellValue );
        }
        // Return the type of column (static|random|sequential|unique)
        public String GetColTypeName( int ColInx )
        {
            return datapoolAccess.GetColTypeName( ColInx );
        }
        // Return the type of column (0|1|2|3)
        public int GetColumnType( int ColInx )
        {
            return datapoolAccess.GetColumnType( ColInx );
        }
        // Retrieve the suggested class for cell editor name
        public String GetSuggestedClassName( int ColInx )
        {
            return datapoolAccess.GetSuggestedClassName( ColInx );
        }
        // Change the column type
        public void SetColumnType( int ColInx, int colType )
        {
            datapoolAccess.SetColumnType( ColInx, colType );
        }
        // Move a column/variable
        public void MoveVariable( int VarInxSrc, int VarInxDest )
        {
            // Moves a variable from the source index to the destination index.
            datapoolAccess.MoveVariable( VarInxSrc, VarInxDest );
        }
        // Remove a column/variable
        public void RemoveVariable( int VarInx )
        {
            datapoolAccess.RemoveVariable( VarInx );
        }
        // Move a record/row
        public void MoveRecord( int RecInxSrc, int RecInxDest )
        {
            datapoolAccess.MoveRecord( RecInxSrc, RecInxDest );
        }
        // Remove a record/row
        public void RemoveRecord( int RowInx )
        {
            datapoolAccess.RemoveRecord( RowInx );
        }
        // Save the datapool to the datapool file
        public void SaveData()
        {
            // Writes to the datapool file that LoadDatapool opened. SaveDataAs writes to a new
            // file instead.
            datapoolAccess.SaveData();
        }
        // Save the datapool into a new datapool file
        public void SaveDataAs( String newDatapoolFile )
        {
            datapoolAccess.SaveDataAs( newDatapoolFile );
        }
        // Return the edit style for the cell (0|1|2|3) at the row and cell position
        public int ObjectCellEditor( int RowInx, int CellInx )
        {
            return datapoolAccess.ObjectCellEditor( RowInx, CellInx );
        }
        // Return the set of literal defined in an Enum type matching the row and cell position
        public int GetFirstEnumLiteral( int RowInx, int CellInx, out String sLiteral )
        {
            // Returns an int and also gives the first literal through sLiteral. GetNextEnumLiteral
            // continues from the accessor's position.
            return datapoolAccess.GetFirstEnumLiteral( RowInx, CellInx, out sLiteral );
        }
        public String GetNextEnumLiteral()
        {
            return datapoolAccess.GetNextEnumLiteral();
        }
        // Return the set of iterator class name and class
        public void GetFirstIteratorClassName( out String iterName, out String iterClass )
        {
            // Starts an enumeration of iterator names and classes. GetNextIteratorClassName
            // continues it with the same pair of outputs.
            datapoolAccess.GetFirstIteratorClassName( out iterName, out iterClass );
        }
        public void GetNextIteratorClassName( out String iterName, out String iterClass )
        {
            datapoolAccess.GetNextIteratorClassName( out iterName, out iterClass );
        }
        // Insert a column with value (null for all rows) at the column index
        public void InsertRowColumn( int nRowInx, String sValue )
        {
            // Both the row index and the value are passed through to the accessor.
            datapoolAccess.InsertRowColumn( nRowInx, sValue );
        }
        // Insert a row after the row index position
        public void InsertRow( int nRowInx )
        {
            // Inserts a row at the position given by the row index.
            datapoolAccess.InsertRow( nRowInx );
        }
        // return 0 if the ft_adapter has never been called. 1 if the adapter has been defined, 2 if the ft_adapater has been called.
        public int FtAdapterState( String dpName )
        {
            return datapoolAccess.FtAdapterState( dpName );
        }
        public void ReloadDatapool( String dpName )
        {
            // Reloads the datapool by name through the accessor.
            datapoolAccess.ReloadDatapool( dpName );
        }
        public String FindLiteral( bool strings, bool numbers, bool booleans, bool searchup )
        {
            // Each literal call fetches the substitution tool through Get(dte) rather than a
            // field. Any state shared by Find, Replace and GetFindLine therefore lives behind that
            // accessor.
            return Rational.Test.Ft.VisualStudio.Dp.SubstitutionTool.Get( dte ).Find( strings, numbers, booleans, searchup );
        }
        public void ReplaceLiteral( String datapoolFile, String text, String columnName, bool addToDatapool )
        {
            // Replaces text with a reference to the given column. addToDatapool is passed through
            // with it.
            Rational.Test.Ft.VisualStudio.Dp.SubstitutionTool.Get( dte ).Replace( datapoolFile, text, columnName, addToDatapool );
        }
        public void GetFindLine( out int nLine, out bool bLine )
        {
            // Returns the find line and its flag from the same substitution tool that Find used.
            Rational.Test.Ft.VisualStudio.Dp.SubstitutionTool.Get( dte ).GetFindLine( out nLine, out bLine );
        }
        public void SetDialogFont( String name, int size )
        {
            // The dialog font uses the regular style at the given size.
            Rational.Test.Ft.Value.FontInfo di = new Rational.Test.Ft.Value.FontInfo( name, Rational.Test.Ft.Sys.Graphical.FontStyles.REGULAR, size );
            rational_ide ide = rational_ide.GetIDE();
            ide.SetDialogFont( di );
            // The banner font uses the same face, bold and one point larger. For example, size 9
            // gives a 10-point bold banner.
            di = new Rational.Test.Ft.Value.FontInfo( name, Rational.Test.Ft.Sys.Graphical.FontStyles.BOLD, size + 1 );
            ide.SetBannerFont( di );
            // FontChange runs only after both fonts are set, so listeners see the dialog and
            // banner fonts together.
            ide.FontChange();
        }

        /// <summary>
        /// Set the Object Map Editor font
        /// </summary>
        /// <param name="name">font name</param>
        /// <param name="size">font size</param>
        public void SetOMEFont( String name, int size )
        {
            // Sets only the regular style, and then signals the change just as SetDialogFont does.
            Rational.Test.Ft.Value.FontInfo di = new Rational.Test.Ft.Value.FontInfo( name, Rational.Test.Ft.Sys.Graphical.FontStyles.REGULAR, size );
            rational_ide.GetIDE().SetOMEFont( di );
            rational_ide.GetIDE().FontChange();
        }

        /// <summary>
        /// Set the VP Editor font
        /// </summary>
        /// <param name="name">font name</param>
        /// <param name="size">font size</param>
        public void SetVPEFont( String name, int size )
        {
            // Follows the same pattern as SetOMEFont, for the VP editor.
            Rational.Test.Ft.Value.FontInfo di = new Rational.Test.Ft.Value.FontInfo( name, Rational.Test.Ft.Sys.Graphical.FontStyles.REGULAR, size );
            rational_ide.GetIDE().SetVPEFont( di );
            rational_ide.GetIDE().FontChange();
        }

        /// <summary>
        /// Set the VP Chooser font
        /// </summary>
        /// <param name="name">font name</param>
        /// <param name="size">font size</param>
        public void SetVPCFont( String name, int size )
        {
            // Follows the same pattern, for the VP chooser.
            Rational.Test.Ft.Value.FontInfo di = new Rational.Test.Ft.Value.FontInfo( name, Rational.Test.Ft.Sys.Graphical.FontStyles.REGULAR, size );
            rational_ide.GetIDE().SetVPCFont( di );
            rational_ide.GetIDE().FontChange();
        }

        /// <summary>
        /// Irecord::open_dataset(asset.dataset)
        /// asset is a type that derives from SharedDataset.
        /// </summary>
        /// <param name="datasetFileName"></param>
        public void OpenDataset( string datasetFileName )
        {
            // A null file name falls back to the current script's datapool from the asset cache.
            if ( datasetFileName == null )
            {
                datasetFileName = scriptAssets.GetDatapool();
            }
            // The dataset is opened through the server that LogExtensionUtil returns.
            // GetDatasetColumnNames then reads its columns from the same server.
            LogExtensionUtil.GetJavaServer().OpenDataset( datasetFileName );
        }

        /// <summary>
        /// Irecord::get_dataset_column_names
        /// Used along with OpenDataSet it returns a comma-sepatared list of names of the columns in the given dataset.
        /// </summary>
        /// <param name="datasetFileName"></param>
        /// <returns></returns>
        public string GetDatasetColumnNames( string datasetFileName )
        {
            string columnNames = "";
            // The column count is read once. The server is fetched again for each column name
            // inside the loop.
            int columnCount = LogExtensionUtil.GetJavaServer().GetDatasetColumnCount( datasetFileName );
            for ( int i = 0; i < columnCount; i++ )
            {
                string s = LogExtensionUtil.GetJavaServer().GetDatasetColumnName( datasetFileName, i );
                // Null or blank names are skipped, so they add no empty entries between commas.
                if ( s != null && s.Trim() != "" )
                {
                    // Each kept name is followed by a comma. For example, names "A", " ", null and
                    // "B" build "A,B,".
                    columnNames = columnNames + s + ",";
                }
            }
            // Removes the trailing comma, so "A,B," becomes "A,B". With no usable names the result
            // stays "".
            if ( columnNames.Length > 0 )
            {
                columnNames = columnNames.Remove( columnNames.Length - 1 );
            }
            return columnNames;
        }

    }//end class
}//end name space
