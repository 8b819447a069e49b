using Rational.Test.Ft.Services;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.VisualStudio.Dialogs;

namespace Rational.Test.Ft.VisualStudio.Tm {
/**
 * This is used to run in its own thread when unregistering the datastore, while
 * another thread is waiting for the register system.
 * @version 5.3.3
 */
  internal class UnRegisterDatastoreAction {
    private TestManager tm;
    private string datastore;
    
/**
 * Constructor.
 * @roseuid 4341C4190290
 */
    public UnRegisterDatastoreAction(string datastore) {      this.datastore = datastore;
      tm = TestManager.GetInstance();
    }

/**
 * Un register a datastore.
 * @roseuid 4341C4190294
 */
    public void Run() {
      if (tm == null || !tm.IsLoggedIn()) {
        return;
      }

	  UIMessage message = new UIMessage();
      // Declining the confirmation leaves the datastore registered.
      if (!message.AskYesNoQuestion(Message.Fmt("wsw.unregisterdatastoreaction.warning"))) {
		return;
      } 
      
      rational_ide ide = rational_ide.GetIDE();
      
      try {
        if (ide != null) {
          // Paired with SetOperationCompleted in finally, so the IDE is marked complete even when
          // unregistering throws.
          ide.SetOperationStarted();
        }
        tm.UnregisterDatastore(datastore, false);
      } catch (TestManagerException e) {
        // Only TestManagerException becomes a warning; other exceptions reach the caller.
        string msg = e.Message;
        UIMessage msgUI = new UIMessage();
        msgUI.ShowWarning(msg);
      } finally {
        if (ide != null) {
          ide.SetOperationCompleted();
        }
      }
    }
  }
}
