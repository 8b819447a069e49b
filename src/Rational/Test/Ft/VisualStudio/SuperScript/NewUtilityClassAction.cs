using System;
using System.IO;

using Rational.Test.Ft.Application;
using Rational.Test.Ft.Log;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.VisualStudio.Dialogs;

namespace Rational.Test.Ft.VisualStudio.SuperScript {
  /// <summary>
  /// The Run() method creates a new utility class from the selected class file.
  /// </summary>
  public class NewUtilityClassAction {
    private string datastore;
    private string classFile;
    private string lang;

/**
 * Store the instance variables.
 * @roseuid 43AB2284027B
 */
    public NewUtilityClassAction(string datastore, string classFile, string lang) {
      this.datastore = datastore;
      this.classFile = classFile;
      this.lang = lang;
    }
    
/**
 * Start the datastore path from the active document's path and create a new empty helper class.
 * @return bool
 * @roseuid 43AB228503D2
 */
    public bool Run() {
      try {
		//	 Isolate a "class name" from the selection
        System.IO.FileInfo fi = new System.IO.FileInfo(classFile);
        // classFile is expected to lie under datastore. For example, C:\proj\Util\Strings.vb with
        // datastore C:\proj gives "Util.Strings".
        string className = fi.FullName.Substring(datastore.Length);
        className = className.Substring(0, className.Length - fi.Extension.Length);
        className = className.Replace(Path.DirectorySeparatorChar.ToString(), ".").Trim(new char[] { '.' });
        
        // Any failure, including path errors, is shown to the user and reported as false.
        FtClientManager.GetClient(datastore, false).CreateUtilityClass(className, lang);
      } catch (System.Exception e) {
        (new UIMessage()).ShowThrowableAsError(e);
        return false;
      }
      
      return true;
    }
  }
}
