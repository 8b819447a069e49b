using System;
using System.IO;

using Rational.Test.Ft.Application;
using Rational.Test.Ft.VisualStudio.Dialogs;

namespace Rational.Test.Ft.VisualStudio.SuperScript {
  /// <summary>
  /// The Run() method creates this helper superclass. 
  /// </summary>
  public class NewSuperScriptAction {
    private string datastore;
    private string classFile;
    private string lang;

/**
 * Store the instance variables.
 * @roseuid 43AB2219005D
 */
    public NewSuperScriptAction(string datastore, string classFile, string lang) {
      this.datastore = datastore;
      this.classFile = classFile;
      this.lang = lang;
    }
    
/**
 * Start the datastore path from the active document's path and create the helper superclass.
 * @return bool
 * @roseuid 43AB226902B1
 */
    public bool Run() {
      try {
    	//	 Isolate a "class name" from the selection

        // Get the relative path, if any from the relative path.
        System.IO.FileInfo fi = new System.IO.FileInfo(classFile);
        // classFile is expected to lie under datastore. For example, C:\proj\Helpers\Base.vb with
        // datastore C:\proj gives "Helpers.Base".
        string className = fi.FullName.Substring(datastore.Length);
        className = className.Substring(0, className.Length - fi.Extension.Length);
        className = className.Replace(Path.DirectorySeparatorChar.ToString(), ".").Trim(new char[] { '.' });
      
        // Any failure, including path errors, is shown to the user and reported as false.
        FtClientManager.GetClient(datastore, false).CreateHelperSuperclass(className, lang);
      } catch (System.Exception e) {
        UIMessage message = new UIMessage();
        message.ShowThrowableAsError(e);
        return false;
      }
    
      return true;
    }
  }
}
