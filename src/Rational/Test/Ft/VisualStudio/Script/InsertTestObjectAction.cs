using System;
using System.IO;

using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Services.Ide;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.VisualStudio.Cm;
using Rational.Test.Ft.VisualStudio.Dialogs;

namespace Rational.Test.Ft.VisualStudio.Script {
  /// <summary>
  /// Inserts a template test object at the current position.
  /// </summary>
  internal class InsertTestObjectAction {
    private EnvDTE.DTE dte;

/**
 * Default constructor. Save instance variables.
 * @param dte 
 * @roseuid 5007C7490000
 */
    public InsertTestObjectAction(EnvDTE.DTE dte) {
      this.dte = dte;
    }
    
/**
 * Insert the template test object.
 * @roseuid 5007C74A0126
 */
    public void Run() {
      EnvDTE.Document         doc                   = dte.ActiveDocument;
      FileInfo                file                  = new FileInfo(doc.FullName);

      // Do any CM actions required
      var action = new CheckoutOnDemandAction(file.FullName);
      // When run() returns false the script is left untouched.
      var did_co = action.run();
      if(!did_co) {
      	return;
      }
      
      // Compute the project directory and the script name relative to it,
      // with the directory separators turned into dots.
      string                    projectFilePath                     = dte.ActiveDocument.ProjectItem.ContainingProject.FileName;
      FileInfo                  fiProjectFilePath                   = new System.IO.FileInfo(projectFilePath);
      projectFilePath                                               = fiProjectFilePath.Directory.FullName;
      // For example, C:\proj\Tests\Login.vb under project directory C:\proj gives "Tests.Login".
      string                    split                               = file.FullName.Substring(projectFilePath.Length);
      split                                                         = split.Substring(0, split.Length - file.Extension.Length);
      split                                                         = split.Replace(System.IO.Path.DirectorySeparatorChar.ToString(), ".").Trim(new char[] { '.' });

      IDEModes                  ideModes                            = IDEModes.GetInstance();
      VisualStudio.Dialogs.UIFeedback feedback = new VisualStudio.Dialogs.UIFeedback();

      try {
        InsertIntoService       iis                 = new InsertIntoService(feedback, ideModes);
        ScriptDefinition      scriptDefn            = ScriptDefinition.Load(projectFilePath, split);
	      // A null name leaves the script unchanged.
	      String name = iis.InsertTestObject(scriptDefn, projectFilePath, split);
        // Feedback is closed before the document is edited, and the catch block closes it on
        // failure.
        feedback.Done();

        // Add the test object implementation printstream string
        if(name != null) {
        	new CodeInsert(doc).AddTestObjectToCurrentScript(name);
        }
      } catch (System.Exception e) {
        // Any failure from loading, the service or the insertion is shown to the user and not
        // rethrown.
        feedback.Done();
        (new UIMessage()).ShowThrowableAsError(e);
      }
    }    
  }
}
