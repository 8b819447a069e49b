using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Threading;
using Microsoft.Win32;
using System.Runtime.InteropServices;

using VSLangProj;

using Rational.Test.Ft;
using Rational.Test.Ft.Application;
using Rational.Test.Ft.Datapool;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.VisualStudio;
using Rational.Test.Ft.VisualStudio.Script;
using Rational.Test.Ft.VisualStudio.Cm;
using Rational.Test.Ft.VisualStudio.Dialogs;

using OperatingSystem = Rational.Test.Ft.Sys.OperatingSystem;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio
{
	/// <summary>
	/// Summary description for rational_ide.
	/// </summary>
	/// 
    [ComVisible(false)]
	public class rational_ide : IRational_ide
    {
        private static FtDebug debug = new FtDebug("vsnet");
		private static rational_ide ide = null; 
        private string languageCode;

        // string constants 
        private const string LASTRATIONALIDEMAILSLOTID_KEY = "LastRationalIDEMailslotId_VSNET";    
        private const string IDE_TYPE = "vsnet";
    
        // language constants
        public const string LANGUAGE="vb";

        private const string prjKindRftVsProject="{A28023F0-4D3B-4fbf-9E03-5E9DEA7EDDC0}";
        private const int MUTEX_TIMEOUT=2000;

        // Useful global data  
        private string mailslotName=null;
        private EnvDTE.DTE dte;
        private UIFeedback progress=null;

        // Fonts support

        private FontInfo dialogFontInfo=null;
        private FontInfo bannerFontInfo=null;
        private FontInfo omeFontInfo=null;
        private FontInfo vpcFontInfo=null;
        private FontInfo vpeFontInfo=null;

        /// <summary>
        /// <p>Constructor of the class which environment doesn't set (Inside or ouside).<p>
        /// </summary>        
        /// 
		public rational_ide(EnvDTE.DTE dte)
		{
			// Any failure during setup is logged and swallowed, so the add-in still loads, but it
			// may be left without a mailslot or a DTE.
			try
			{
				// The key has to exist before GetNextMailslotName casts its value to int, so it is
				// seeded here under the same SpyMemory lock that the increment uses.
				try
				{
					//Locks/unlocks are necessary because getLastMailslotId 
					//calls setLastMailslotId if it's not set.
					//The setter assumes that the lock is already held.
					SpyMemory.Lock();

					initLastMailSlotId();
				}
				finally
				{
					SpyMemory.Unlock();
				}

                TestManager testManager=TestManager.GetInstance();
                if (testManager != null) 
                {
                    // A repository server failure is shown to the user and setup carries on. It
                    // does not abort the construction of the IDE bridge.
                    try 
                    {
                        // If config doesn't get initialized, ApiServerConnectionInfoBridge fails.
                        testManager.EnsureRepoServer();
                    }
                    catch ( Exception e)
                    {
                        MessageBox.Show(e.Message,Message.Fmt("vs.testmanagererror"));
                    }
                }

                // This line causes our dll to be "locked" by VSNET, until IDE is shut down.
                // Using this as the way to get the RationalTestScript COM interface is not valid
                // for VS.NET, since it's managed code, and there isn't a supported mechanism to load an
                // interface like this.

                TestContextClient.Create();
                // The mailslot name must be known before it is registered with TestContext and
                // handed to FtClientManager on the next lines, so this call has to stay ahead of
                // them.
                mailslotName=GetNextMailslotName();
                TestContext.GetRunningTestContext().GetRegisteredObjects().AddPersistentObject(GetType().FullName, this);
                TestContext.SetMailslotName(mailslotName);
                FtClientManager.CreateFtClientManager(OperatingSystem.GetIvoryInstall(), OperatingSystem.getFTJarPath(), mailslotName, IDE_TYPE);

                // Take the dte passed in as the ide, and make it a member so we can find out things without relying on
                // this passing everywhere. We also need this to get the VPL com object that I cannot load from this dll.
                this.dte = dte;

                // The static instance is published only after every earlier step has succeeded. If
                // any step throws, GetIDE keeps returning null (or an earlier instance), and the
                // worker threads that call GetIDE().GetDTE() depend on this.
                ide = this;
			}
			catch(Exception e)
			{
				debug.Error("Unhandled Exception in rational_ide: {0}",e);
			}
		}

        /// <summary>
        /// Returns the static instance of rational_ide.
        /// </summary>
        /// <returns>The current reference to the rational_ide implementation.</returns>
        public static rational_ide GetIDE()
        {
            return ide;
        }

        public EnvDTE.DTE GetDTE()
        {
            return this.dte;
        }

		/// <summary>
        /// <para>This method terminates the ResourceIdeApi for the specific IDE.</para>
        /// </summary>
        /// <remarks>
        /// <para>This method is called by a Ft subsystem when that subsystem is
        /// finished using the ResourceIdeApi.</para>
        /// </remarks>
        /// 
		public void Terminate()
		{
            if (FtDebug.DEBUG) debug.Debug("rational_ide.terminate() called");
            // After this call GetMailslotName returns null.
            mailslotName=null;
            FtClientManager.Close();
            TestManager testManager = TestManager.GetInstance();
            // A logout happens only when a session is active, and it comes after the client
            // manager has already been closed.
            if (testManager!=null && testManager.IsLoggedIn())
            {
                // emulate standard code path
                testManager.Logout();
            }
        }

        /// <summary>    
        /// Gets the IDE project's mailslot function.
        /// </summary>
        /// <returns>The mailslot name returned as a String.</returns>
        public string GetMailslotName()
        {		
            // Mailslot handling moved into IDE Side
            return mailslotName;
        }

        /// <summary>
        /// Sets to zero (0) the LastRationalIDEMailslotId_<type> spy pool element. 
        /// </summary>
        /// <returns> No return value <returns>
        private static void initLastMailSlotId()
        {
            // The key is seeded only when it is absent, so a counter that another instance already
            // advanced is not reset to 0.
            if (SpyValue.pool.Get(LASTRATIONALIDEMAILSLOTID_KEY) == null)
            {
                SpyValue.pool.Put(LASTRATIONALIDEMAILSLOTID_KEY, 0);
            }
        }

        /// <summary>
        /// The next avialable mailslot name
        /// </summary>
        /// <returns>Name of the mailslot</returns>
        private string GetNextMailslotName()
        {
            int id = -1;
            
            SpyMemory.Lock();
            try
            {
                if (FtDebug.DEBUG) debug.debug("get the unique id for this rational_ide instance ");
                // Taking the next id and storing it back happen under one SpyMemory lock, so two
                // IDE instances starting together cannot read the same value and build the same
                // mailslot name. With a stored value of 0 this instance takes 1 and leaves 1 for
                // the next one.
                id = (int) SpyValue.pool.Get(LASTRATIONALIDEMAILSLOTID_KEY) + 1;
                SpyValue.pool.Put(LASTRATIONALIDEMAILSLOTID_KEY, id);
            }
            finally
            {
                SpyMemory.Unlock();
                if (FtDebug.DEBUG) debug.debug("unlocked the spy memmory ");
            }
            TestManager testManager = TestManager.GetInstance();
            if (testManager!=null && testManager.IsLoggedIn())    
            {
                // The suffix letter records whether TestManager was logged in when the name was
                // built: "e" if logged in, otherwise "x". For example, id 3 gives "vsnet_*ide*_e3"
                // or "vsnet_*ide*_x3".
                return ("vsnet_*ide*_e" + id);
            }
            else
            {
                return ("vsnet_*ide*_x" + id);
            }
        }

	    public string GetIDEType()
	    {
		    return IDE_TYPE;
	    }

        /// <summary>
        /// Checks to see if the given location has an associated datastore.
        /// </summary>
        /// <param name="location">the location to check.</param>
        /// <returns>whether theere is an associated datastore.</returns>
        /// 
        public bool HasDatastore(string location)
        {
            return (GetDatastore(location)!=null);
        }


        /// <summary>
        /// Whether a project file is the project of a datastore folder: the folder it lies in,
        /// compared without regard to case or a trailing separator.
        /// </summary>
        internal static bool IsProjectOf(string projectFile, string location)
        {
            return String.Compare(Path.GetDirectoryName(projectFile), location.TrimEnd('\\', '/'), true) == 0;
        }

        /// <summary>
        /// Checks to see if the given location has an associated 
        /// datastore.
        /// </summary>
        /// <param name="location">the location to check.</param>
        /// <returns>the associated datastore, if there is one. 
        /// Returns null otherwise.</returns>
        /// 
        private EnvDTE.Project GetDatastore(string location)
        {
            // check every project.
            EnvDTE.Projects projects = this.dte.Solution.Projects;
            foreach (EnvDTE.Project project in projects) 
            {
                // Only projects of the datastore project kind are considered here. Other projects
                // in the solution are skipped.
                if (project.Kind==prjKindRftVsProject) 
                {
                    if (IsProjectOf(project.FullName, location)) 
                    {
                        if (FtDebug.DEBUG) debug.debug("Found data store returning bakc the same");
                        return project;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Adds an existing rftvs project to SolutionExplorer.
        /// This method does not check if a rftvs project already is in SolutionExplorer.
        /// </summary>
        /// <param name="location">the location of the datastore</param>
        /// <param name="name">the name of the datastore without the extension</param>
        /// <returns>no return value</returns>
        ///     
        public void AddDatastore(string location, string name)
        {
            // When no name is given, the first *.rftvs file in the directory is used. If there is
            // none, the method returns without opening anything.
            if (name==null || name.Equals("")) 
            {
                DirectoryInfo directory=new DirectoryInfo(location);
                FileInfo[] projects=directory.GetFiles("*.rftvs");
                if (projects.Length==0) 
                {
                    return;
                }
                name=projects[0].Name;
            }
            else 
            {
                // A bare name such as "Tests" becomes "Tests.rftvs". A name that already carries
                // the extension is left unchanged.
                if (name.EndsWith(".rftvs")==false) 
                {
                    name+=".rftvs";
                }
            }
            // just in case directory doesn't end with \.
            if (location.EndsWith("" + Path.DirectorySeparatorChar))
            {
                // The path is wrapped in quotes so that a path containing spaces reaches
                // file.openproject as a single argument.
                this.dte.ExecuteCommand("file.openproject", "\"" + location+name + "\"");
            }
            else 
            {
                this.dte.ExecuteCommand("file.openproject", "\"" + location + Path.DirectorySeparatorChar + name + "\"");
            }
        }

        /// <summary>
        /// Determines the help language from the IDE locale. The language is stored in this.languageCode.
        /// </summary>
        private void ReadLanguageFromReg()
        {
            // The code is reset first, so a locale that is not in the table leaves an empty code.
            // That gives a topic of "RFT." + topicURL.
            languageCode="";
            string localeId = dte.LocaleID.ToString();
            string[] localeIds = new string[] { "1028", "1031", "1034", "1036", "1040", "1041", "1042", "1046", "2052" };
            string[] languageCodes = new string[] { "zh_TW", "de", "", "fr", "it", "ja", "ko", "pt_BR", "" };
            for (int i = 0; i < localeIds.Length; i++)
            {
                if (String.Compare(localeIds[i], localeId) == 0)
                {
                    // The leading dot is added here. For example, a LocaleID of 1031 gives ".de",
                    // so OpenHelp asks for "RFT.de." + topicURL; an empty code stays empty.
                    languageCode = languageCodes[i].Length == 0 ? "" : "." + languageCodes[i];
                    return;
                }
            }
        }

        /// <summary>
        /// Opens IDE help using Contents topics.  Design time only.
        /// @param urlsuffix URL suffix for the topic.
        /// </summary>
        public void OpenHelp(String topicURL)
        {
            // The language is looked up once, the first time it is needed, and then cached. A
            // later change to the IDE locale is not picked up.
            if (this.languageCode == null)
            {
                ReadLanguageFromReg();
            }
            OpenHelpIndex("RFT" + languageCode + "." + topicURL);
        }

        /// <summary>
        /// Opens IDE help using Index.
        /// @param urlsuffix URL suffix for the topic.
        /// </summary>
        public void OpenHelpIndex(String index)
        {
            dte.ExecuteCommand("Help.F1Help", index);
        }

        /// <summary>
        /// Opens IDE help using contents topics.  Design time only.
        /// @param url The url for the topic.
        /// </summary>
        public void OpenHelpInBrowser(String topicURL)
        {
            if (this.languageCode == null)
            {
                ReadLanguageFromReg();
            }

            // A ".htm" suffix is turned into ".html". For example, "a.htm" becomes "a.html".
            if (topicURL != null && topicURL.EndsWith(".htm"))
            {
                topicURL += "l";
            }

            String url = "";

            // Only IDE versions starting with 7 or 8 get a help URL. For any other version the url
            // stays empty and nothing is launched.
            if (dte.Application.Version.StartsWith("7"))
            {
                url = "ms-help://MS.VSCC.2003/IBM.RATIONAL.IVORY.USER.2003" + languageCode + "/ftnet_toc/topics/" + topicURL;

            }
            else if (dte.Application.Version.StartsWith("8")) 
            {
                url = "ms-help://MS.VSCC.v80/IBM.RATIONAL.IVORY.USER.2005" + languageCode + "/ftnet_toc/topics/" + topicURL;
            }
            if (!url.Equals(""))
            {
                OperatingSystem.Exec("mshta " + url, ".");
            }
        }

        /// <summary>
        /// Saves the files
        /// </summary>
        /// <param name="fileNames">The full path of the files to be saved</param>
        public void SaveFiles(String[] fileNames)
        {
            // A null or empty array saves nothing.
            int size = fileNames == null ? 0 : fileNames.Length;
            if (size > 0)
            {

                foreach (EnvDTE.Document document in this.dte.Documents)
                {
                    String localFileName = document.FullName;
                    if (localFileName != null)
                    {

                        for (int i = 0; i < size; i++)
                        {
                            // Paths are compared as exact, case-sensitive strings, so the caller
                            // has to pass FullName exactly as the IDE reports it. A matching
                            // document is saved only if it is dirty, and the search moves on to
                            // the next document after the first match.
                            if (localFileName.Equals(fileNames[i]))
                            {
                                if (!document.Saved)
                                {
                                    document.Save(localFileName);
                                }
                                break;
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Refreshes the file's attributes (including icon).
        /// </summary>
        /// <param name="fileNames">The full path names of the files to be refreshed</param>
        public void Refresh(String[] fileNames)
        {
            Cm.Automation automation = new Cm.Automation();
            automation.SourceCodeControlRefreshStatus();
        }

        /// <summary>
        /// Refreshes the directory/folder's attributes (including icon).
        /// </summary>
        /// <param name="folderName">The full path name of the folder to be refreshed</param>
        public void RefreshFolder(String folderName)
        {
            Cm.Automation automation = new Cm.Automation();
            automation.SourceCodeControlRefreshStatus();

        }

        public void UpdateLog(String logFolder)
        {
        }

        /// <summary>
        /// Handle the case where the IDE is already running but needs to be activated.  
        /// Un-minimize and put to front so the user sees the IDE.  
        /// This method should only be called when the user explicitly requests the IDE to be shown.
        /// </summary>
        public void Activate()
        {
            if (FtDebug.DEBUG) debug.debug("This is to handle the case where the IDE is already running but needs to be activated. ");
            IDEModes modes = IDEModes.GetInstance();
            modes.Activate();
        }

        /// <summary>
        /// Notify the IDE that a playback was started
        /// </summary>
        public void ScriptStarted()
        {
            if (FtDebug.DEBUG) debug.debug("Notify the IDE that a playback was started");
            IDEModes modes = IDEModes.GetInstance();
            modes.SetToPlayback();
        }

        /// <summary>
        /// Notifies the IDE that recording was started after a pause
        /// </summary>
        public void SetRecordMode()
        {
            if (FtDebug.DEBUG) debug.debug("Notifies the IDE that recording was started after a pause");
            IDEModes modes = IDEModes.GetInstance();
            modes.SetToRecord();
        }

        public void OpenFile(string fileName)
        {
            try
            {
                // The primary view kind is passed. Any failure to open the file is ignored.
                this.dte.OpenFile(EnvDTE.Constants.vsViewKindPrimary, fileName).Visible=true;
            }
            catch (Exception)
            {
                // did a report of this exception - someone going nuts manually trying to break something
            }
        }

        /// <summary>
        /// Opens the file and moves the cursor to the particular line number.
        /// </summary>
        /// <param name="fileName">The full path name of the file</param>
        /// <param name="lineNumber">The line number that the cursor will be moved to</param>
        public void OpenFile(String fileName, int lineNumber)
        {
            // OpenFile swallows its own exceptions. If the open fails, ActiveDocument here is
            // whatever document was already active, or null.
            OpenFile(fileName);
            ((EnvDTE.TextSelection)  this.dte.ActiveDocument.Selection).GotoLine(lineNumber, true);
        }

        /// <summary>
        /// Opens the Script Recording Wizard with the script path set to selected data store and
        /// runs the wizard for a new recording. 
        /// Script edit is not necessary on a new recording because the datastore, recording options,
        /// datapool and datapool options are the defaults as last used.
        /// </summary>
        /// <param name="datastore">The full path name of the data store that the script will be created in. If null, then it must choose the first datastore in
        /// the solution </param>
        /// <param name="script">The name of the new script to record</param>
        public void RecordNewScript(String datastore, String script)
        {
            // Only one new-script wizard is allowed at a time. If one is already open, the request
            // is dropped silently.
            if (NewScriptWizard.IsNewScriptWizardOpen())
            {
                return;
            }

            // The datastore is selected in Solution Explorer on the calling thread before the
            // worker starts, so the command the worker issues acts on that selection. When no
            // datastore is found, the worker creates a new datastore instead.
            bool fHasDatastore=(datastore==null) ? this.SelectFirstDatastore() : this.SelectDatastore(datastore);
            // The command runs on a separate thread, so this method returns before the wizard
            // finishes.
            Thread newThread = new Thread(new ThreadStart(new ClzRecordNewScript(datastore, script, fHasDatastore).Run));
            newThread.Start();
        }

        private class ClzRecordNewScript
        {
            private String datastore;
            private String script;
            private bool fHasDatastore;

            public ClzRecordNewScript(String datastore, String script, bool fHasDatastore)
            {
                this.datastore = datastore;
                this.script = script;
                this.fHasDatastore=fHasDatastore;
            }

            public void Run()
            {
                if (FtDebug.DEBUG) debug.debug("Record New Script ");
                if (fHasDatastore) 
                {
				    
                    // GetIDE() must not be null at this point. It is set only at the end of a
                    // successful constructor.
                    rational_ide.GetIDE().GetDTE().ExecuteCommand("File.AddScriptUsingRecorder", "");
                }
                else 
                {
                    rational_ide.GetIDE().GetDTE().ExecuteCommand("Project.NewDatastore", "");
                }
                
             }
        }

        /// <summary>
        /// Opens the Script Recording Wizard with the script path set to selected data store and
        /// runs the wizard for a new empty script. 
        /// This method will not execute the New Script dialog, only the Script Recording Wizard.
        /// Script edit is not necessary on a new script because the datastore, recording options,
        ///  datapool and datapool options are the defaults as last used.
        /// </summary>
        /// <param name="datastore">The full path name of the data store that the script will be created in. 
        /// If null, then it must choose the first datastore in the solution</param>
        public void CreateNewScript(String datastore)
        {
            // Only one new-script wizard is allowed at a time. If one is already open, the request
            // is dropped silently.
            if (NewScriptWizard.IsNewScriptWizardOpen())
            {
                return;
            }

            // The same selection rule as RecordNewScript applies: a null datastore means the first
            // datastore project in the solution.
            bool fHasDatastore=(datastore==null) ? SelectFirstDatastore() :  SelectDatastore(datastore);
            Thread newThread = new Thread(new ThreadStart(new ClzCreateNewScript(datastore, fHasDatastore).Run));
            newThread.Start();
        }

        //
        // We need to move this off into a separate class with appropriate semaphores, since the new thread seems to muck
        // with the IDE-side state that gets passed in.
        //
        private class ClzCreateNewScript
        {
            private String datastore;
            private bool fHasDatastore;

            public ClzCreateNewScript(String datastore, bool fHasDatastore)
            {
                this.datastore = datastore;
                this.fHasDatastore=fHasDatastore;
            }

            public void Run()
            {
                if (fHasDatastore) 
                {
                    rational_ide.GetIDE().GetDTE().ExecuteCommand("File.AddEmptyScript", "");
                }
                else 
                {
                    rational_ide.GetIDE().GetDTE().ExecuteCommand("Project.NewDatastore", "");
                }
            }
        }

        // Fonts support

        /// <summary>
        /// Gets the IDE Dialog font
        /// </summary>
        /// <returns>The Font as a FontInfo Value</returns>
        public FontInfo GetDialogFont()
        {
            return dialogFontInfo;
        }

        /// <summary>
        /// Sets the IDE Dialog font
        /// </summary>
        /// <param name="dialogFontInfo">New Font as a FontInfo Value</param>
        public void SetDialogFont(FontInfo dialogFontInfo)
        {
            this.dialogFontInfo = dialogFontInfo;
        }

        /// <summary>
        /// Gets the IDE Banner font
        /// </summary>
        /// <returns>The Font as a FontInfo Value</returns>
        public FontInfo GetBannerFont()
        {
            return bannerFontInfo;
        }

        /// <summary>
        /// Sets the IDE Banner font
        /// </summary>
        /// <param name="bannerFontInfo">New Font as a FontInfo Value</param>
        public void SetBannerFont(FontInfo bannerFontInfo)
        {
            this.bannerFontInfo = bannerFontInfo;
        }

        /// <summary>
        /// Gets the IDE Text font
        /// </summary>
        /// <returns>The Font as a FontInfo Value</returns>
        public FontInfo GetTextFont()
        {
            EnvDTE.Properties properties = dte.get_Properties("FontsAndColors", "TextEditor");
            EnvDTE.Property fontFamilyProperty = properties.Item("FontFamily");
            EnvDTE.Property fontSizeProperty = properties.Item("FontSize");

            // Have not yet found out how to get the font style, so we always return a PLAIN face.
            String font = fontFamilyProperty.Value.ToString();
            // Int32.Parse throws if the FontSize property is not a whole number. The style is
            // always returned as PLAIN.
            int size = Int32.Parse(fontSizeProperty.Value.ToString());
            return new FontInfo(font, FontStyles.PLAIN, size);
        }

        /// <summary>
        /// Gets the IDE OME font
        /// </summary>
        /// <returns>The Font as a FontInfo Value</returns>
        public FontInfo GetOMEFont()
        {
            return omeFontInfo;
        }

        /// <summary>
        /// Sets the IDE OME font
        /// </summary>
        /// <param name="omeFontInfo">New Font as a FontInfo Value</param>
        public void SetOMEFont(FontInfo omeFontInfo)
        {
            this.omeFontInfo = omeFontInfo;
        }

        /// <summary>
        /// Gets the IDE VPE font
        /// </summary>
        /// <returns>The Font as a FontInfo Value</returns>
        public FontInfo GetVPEFont()
        {
            return vpeFontInfo;
        }

        /// <summary>
        /// Sets the IDE VPE font
        /// </summary>
        /// <param name="vpeFontInfo">New Font as a FontInfo Value</param>
        public void SetVPEFont(FontInfo vpeFontInfo)
        {
            this.vpeFontInfo = vpeFontInfo;
        }

        /// <summary>
        /// Gets the IDE VPC font
        /// </summary>
        /// <returns>The Font as a FontInfo Value</returns>
        public FontInfo GetVPCFont()
        {
            return vpcFontInfo;
        }

        /// <summary>
        /// Sets the IDE VPC font
        /// </summary>
        /// <param name="vpcFontInfo">New Font as a FontInfo Value</param>
        public void SetVPCFont(FontInfo vpcFontInfo)
        {
            this.vpcFontInfo = vpcFontInfo;
        }

        /// <summary>
        /// Check if a Datapool iis already open in the IDE.
        /// </summary>
        /// <param name="datapoolFileName">The fully qualified datapool file name.</param>
        public bool IsDatapoolOpenInIDE(string datapoolFileName)
        {
            DatapoolFactory factory = DatapoolFactory.Get();
            // A null factory is treated as "not open".
            return (factory != null && factory.IsDatapoolInCache(datapoolFileName));
        }

        /// <summary>
        /// Output report or status information to a log
        /// </summary>
        /// <param name="facility">Facility identifier of message</param>
        /// <param name="message">Message text</param>
        /// <param name="level">Message severity level</param>
        public void PrintToLog(string facility, string message, int level)
        {
            // No-op for VISUAL STUDIO
        }

        private bool SelectDatastore(string datastore)
        {
            // Both select methods activate this window before looking up the datastore, even when
            // no datastore turns out to be found.
            EnvDTE.Window w = this.dte.Windows.Item(EnvDTE.Constants.vsWindowKindSolutionExplorer);
            w.Activate();
            EnvDTE.Project dstore=GetDatastore(datastore);
            if (dstore==null) 
            {
                return false;
            }

            EnvDTE.UIHierarchy h = (EnvDTE.UIHierarchy) w.Object;
            
            // The hierarchy path has the form "<solution name without extension>\<project name>".
            EnvDTE.UIHierarchyItem item = h.GetItem(GetName(dte.Solution.FullName)+@"\"+dstore.Name);
            item.Select(EnvDTE.vsUISelectionType.vsUISelectionTypeSelect);
            return true;
        }

        private bool SelectFirstDatastore()
        {
            // We need to know what project is the active project.
            // find the first project with our project kind.

            EnvDTE.Window w = this.dte.Windows.Item(EnvDTE.Constants.vsWindowKindSolutionExplorer);
            w.Activate();

            EnvDTE.Projects projects = this.dte.Solution.Projects;
            EnvDTE.Project dstore=null;
            // The first datastore-kind project in the solution order is the one selected.
            foreach (EnvDTE.Project project in projects) 
            {
                if (project.Kind==prjKindRftVsProject) 
                {
                    dstore=project;
                    break;
                }
            }
            if (dstore==null) 
            {
                return false;
            }

            EnvDTE.UIHierarchy h = (EnvDTE.UIHierarchy) w.Object;
            
            EnvDTE.UIHierarchyItem item = h.GetItem(GetName(dte.Solution.FileName)+@"\"+dstore.Name);
            item.Select(EnvDTE.vsUISelectionType.vsUISelectionTypeSelect);
            return true;
        }

        // Removes the extension from the file name (ex: name.rftl -> name
        private String GetName(String name)
        {
            // Only the final part of the path is kept, and then only the text after the last dot
            // is dropped. For example, "a.b.rftl" becomes "a.b", and a name with no dot is
            // returned unchanged.
            name = new FileInfo(name).Name;
            int last = name.LastIndexOf('.');
            if (last != -1)
            {
                return name.Substring(0, last);
            }
            return name;
        }

        public void FontChange()
        {
            if (FtDebug.DEBUG) debug.Verbose("fontChange");
            // Every client registered with FtClientManager is told about the font change, not just
            // one.
            foreach (rational_ft_client c in FtClientManager.GetAllClients())
            {
                c.FontChange();
            }
        }

        private static int originalForegroundLockTimeout=0;

        /// <summary>
        /// Works around a problem in VS. This is for VS bug: VSpB12737, which seems to be sort of
        /// like this: http://support.microsoft.com/ (January) KB823673:
        ///   BUG: Visual Studio freezes when an application does not respond to a WM_ENTERSIZEMOVE message"
		///Its hard to tell what the expected fix is. This behavior is only seen during general
		///recording/playback usage (>10 runs), where starting additional runs causes tfm to hang
		///on connection. The tfm GUI continues to cycle. There is no error, logging or
		///exceptions.
        /// </summary>
        public void SetOperationStarted()
        {
            try
            {
                // The current timeout is saved first so SetOperationCompleted can put it back. It
                // is changed to 0 only when it is positive, and a failure leaves 0 so that nothing
                // is restored later.
                originalForegroundLockTimeout = OperatingSystem.GetForegroundLockTimeout();
                if (originalForegroundLockTimeout > 0)
                {
                    OperatingSystem.SetForegroundLockTimeout(0);
                }
            }
            catch (Exception)
            {
                // Aborted. Can't get the value.
                originalForegroundLockTimeout = 0;
            }
			progress=new UIFeedback();
            // A total of -1 is passed to BeginTask instead of a real step count.
            progress.BeginTask(Message.Fmt("vs.progress.pleasewait"),-1);
        }

        public void SetOperationCompleted()
        {
            // The field is copied into tmp first so that the lock is taken on a non-null object.
            // The field is then checked a second time inside the lock, so Done() runs at most once
            // even if two callers race.
            UIFeedback tmp = progress;
            if (tmp!=null) 
            {
                lock(tmp) 
                {
                    if (progress!=null) 
                    {
                        progress.Done();
                        progress=null;
                    }
                }
            }
            // The saved timeout is restored only when it was positive. If reading it failed in
            // SetOperationStarted, the value was forced to 0 there, so nothing is written back
            // here.
            if (originalForegroundLockTimeout > 0)
            {
                try
                {
                    OperatingSystem.SetForegroundLockTimeout(originalForegroundLockTimeout);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
