using System;
using System.IO;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.VisualStudio.Dialogs;

namespace Rational.Test.Ft.VisualStudio.Script {
  /// <summary>
  /// The Run() method handles the insertion of the call script strings.
  /// </summary>
  internal class InsertCallScriptAction {
    private EnvDTE.DTE dte;
    private string datastore;
    private string nodePath;
    private bool isFolder;

    private string currentScript;
    private string ext;

/**
 * Class variables.
 * @roseuid 43AB2A39016A
 */
    private DatastoreDefinition dd;
    
/**
 * Default constructor. Save instance variables.
 * @roseuid 43AB2A39016C
 */
    public InsertCallScriptAction(EnvDTE.DTE dte, string datastore, string nodePath, bool isFolder) {
      this.dte = dte;
      this.datastore = datastore;
      this.nodePath = nodePath;
      this.isFolder = isFolder;
    }
    
/**
 * Start the datastore path from the active document's path and insert the call scripts.
 * @roseuid 43AB2A39016D
 */
    public void Run() {
      // store the datastore we use so we don't have to constantly redefine...
      dd = DatastoreDefinition.Get(datastore);

      // get the current script & the project name.
      UIMessage                msgUI                 = new UIMessage();
      EnvDTE.Document          doc                   = dte.ActiveDocument;        
      System.IO.FileInfo       fi                    = new System.IO.FileInfo(doc.FullName);
      string                   projectFilePath       = dte.ActiveDocument.ProjectItem.ContainingProject.FileName;
      FileInfo                 fiProjectFilePath     = new System.IO.FileInfo(projectFilePath);
      projectFilePath                                = fiProjectFilePath.Directory.FullName;
      // The script name is the path relative to the project directory, without its extension and
      // with dots for separators. For example, C:\proj\Tests\Login.vb with project directory
      // C:\proj gives "Tests.Login".
      currentScript                                  = fi.FullName.Substring(projectFilePath.Length);
      currentScript                                  = currentScript.Substring(0, currentScript.Length - fi.Extension.Length);
      currentScript                                  = currentScript.Replace(System.IO.Path.DirectorySeparatorChar.ToString(), ".").Trim(new char[] { '.' });
      // Every candidate file later loses this many characters as its extension.
      ext                                            = fi.Extension;

      if (currentScript == null) {
        msgUI.ShowError(Message.Fmt("vs.insertcallscriptaction.noscript"));
        return;
      }
      string str = "";
      bool fromOtherProject = false;
      bool includeSubfolders = false;
      bool firstTimeAskingSubfolder = true;

      // The path must equal the datastore string exactly. When it differs, no calls are collected
      // and the notfromdatastore warning is shown.
      if (!projectFilePath.Equals(datastore)) {
        fromOtherProject = true;
      } else {
        if (!this.isFolder) {
          str = str + GetInsertScriptString(this.nodePath);
        } else {
          if (firstTimeAskingSubfolder) {
            firstTimeAskingSubfolder = false;            
            // Cancel aborts with nothing inserted. Yes includes all subfolders; No takes only the
            // folder's own files.
            System.Windows.Forms.DialogResult button = msgUI.AskYesNoCancelQuestion(Message.Fmt("vs.insertcallscriptaction.addscriptsfromsubfolder"));
            if (button == msgUI.CANCEL()) {
              return;
            }
            includeSubfolders = (button == msgUI.YES());
          }

          str = str + GetInsertFolderScriptsString(this.nodePath, includeSubfolders);
        }
      }

      if(fromOtherProject) {
        msgUI.ShowWarning(Message.Fmt("vs.insertcallscriptaction.notfromdatastore"));
        return;
      }

      // Empty when the selection holds no script files.
      if (str.Equals("")) {
        msgUI.ShowError(Message.Fmt("vs.insertcallscriptaction.checkselection"));
        return;
      }

      // CodeInsert saves the document first and inserts only when the caret is inside a Sub or
      // Function body.
      new CodeInsert(doc).AddToCurrentScript(str);
    }
    
/**
 * Get the CallScript function and the path for it.
 * @param nodePath 
 * @return string
 * @roseuid 43AB2A39016F
 */
    private string GetInsertScriptString(string nodePath) {
      return GetInsertScriptString(new FileInfo(nodePath));
    }

    private string GetInsertScriptString(FileInfo file) {
      string returnString = "";

      // Files that are not scripts contribute nothing.
      if (dd.IsScript(file)) {
        // Don't include the path for the active document or the file extension
        string scriptName = file.FullName.Substring(datastore.Length);
        scriptName = scriptName.Substring(0, scriptName.Length - ext.Length);
        scriptName = scriptName.Replace(Path.DirectorySeparatorChar.ToString(), ".").Trim(new char[] { '.' });
        
        // if it's trying to insert the current script, then comment  it out instead of
        // writing it as a CallScript
        if (currentScript.Equals(scriptName)) {
          String commt = Message.Fmt("vs.insertcallscriptaction.currentscript", scriptName);
          returnString += "\t\t' ";
          returnString += commt;
          returnString += "\n";

        } else {
          returnString = returnString + "\t\tCallScript(\"" + scriptName + "\")\n";          
        }
      }

      return returnString;
    }
    
/**
 * Get all the call scripts from a directory.
 * @param nodePath 
 * @param fRecursive 
 * @return string
 * @roseuid 43AB2A390180
 */
    private string GetInsertFolderScriptsString(string nodePath, bool fRecursive) {
      // A folder's own files come before those of any subfolder.
      FileInfo[] files = new DirectoryInfo(nodePath).GetFiles();
      string returnString = "";

      for (int i = 0; i < files.Length; i++) {
        returnString += GetInsertScriptString(files[i]);
      }

      if (fRecursive) {
        System.IO.DirectoryInfo[] dirs = new DirectoryInfo(nodePath).GetDirectories();
        for (int i = 0; i < dirs.Length; i++) {
          returnString += GetInsertFolderScriptsString(dirs[i].FullName, true);
        }
      }

      return returnString;
    }   
  }
}
