using System;
using System.IO;

using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Services.Ide;
using Rational.Test.Ft.VisualStudio.Cm;
using Rational.Test.Ft.VisualStudio.Dialogs;

namespace Rational.Test.Ft.VisualStudio.Script {
  /// <summary>
  /// Insert the implementation and definition into the project's script.
  /// </summary>
  internal class InsertVPAction {
    private EnvDTE.DTE dte;
    private FtDebug debug = new FtDebug("InsertVPAction");
/**
 * Default constructor. Save instance variables.
 * @roseuid 502FFAF702BB
 */
    public InsertVPAction(EnvDTE.DTE dte) {
      this.dte = dte;
    }
/**
 * Start the datastore path from the active document's path and insert the VP definition and implementation.
 * @roseuid 502FFAF70044
 */
    public void Run() {
      EnvDTE.Document         doc                   = dte.ActiveDocument;
      FileInfo                file                  = new FileInfo(doc.FullName);

      // Do any CM actions required
      var action = new CheckoutOnDemandAction(file.FullName);
      var did_co = action.run();
      if(!did_co) {
      	return;
      }
      
      // Compute the project directory and the script name relative to it,
      // with the directory separators turned into dots.
      string                    projectFilePath                     = dte.ActiveDocument.ProjectItem.ContainingProject.FileName;
      projectFilePath                                               = new System.IO.FileInfo(projectFilePath).Directory.FullName;
      string                    split                               = file.FullName.Substring(projectFilePath.Length);
      // This form replaces a literal backslash. For example, C:\proj\Tests\Login.vb gives
      // "Tests.Login".
      split                                                         = split.Substring(0, split.Length - file.Extension.Length).Replace("\\", ".").Trim(new char[] { '.' });

      IDEModes                    ideModes                            = IDEModes.GetInstance();
      VisualStudio.Dialogs.UIFeedback feedback = new VisualStudio.Dialogs.UIFeedback();

      try {
        InsertIntoService       iis                 = new InsertIntoService(feedback, ideModes);
        ScriptDefinition      scriptDefn            = ScriptDefinition.Load(projectFilePath, split);
        // Each entry is a key, one separator character and a value, so key length plus one
        // characters are cut off. Entries matching neither key are ignored, and a later entry
        // overrides an earlier one.
        string[]  returnedArr = iis.InsertVP(scriptDefn, projectFilePath, split);
        
        String vpName = null;
        String testObjectName = null;
        
        if(returnedArr != null) {
        	for(int i = 0;i<returnedArr.Length;i++) {
        		if(returnedArr[i] != null && !returnedArr[i].Equals("")) {
        			if(returnedArr[i].StartsWith("VP")) {
        				vpName = returnedArr[i].Substring(CodeInsert.VPNAME.Length + 1);	
        			} else if(returnedArr[i].StartsWith("TestObjectName")) {
        				testObjectName = returnedArr[i].Substring(CodeInsert.TESTOBJECTNAME.Length + 1);	
        			}
        		}
        	}
        }
 
        feedback.Done();

        // Add the VP implementation code
        if(vpName != null) {
        	if (FtDebug.DEBUG) {
          	debug.debug("Adding VP to current script ");
          }
	      	new CodeInsert(doc).AddVpToCurrentScript(vpName, testObjectName);
       	}
      } catch (System.Exception e) {
        feedback.Done();
        (new UIMessage()).ShowThrowableAsError(e);
      }
    }    
  }
}
