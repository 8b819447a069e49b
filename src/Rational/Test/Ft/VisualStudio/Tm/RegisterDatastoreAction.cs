using Rational.Test.Ft.Services;
using Rational.Test.Ft.VisualStudio.Dialogs;

namespace Rational.Test.Ft.VisualStudio.Tm {
/**
 * This is used to run in its own thread when registering the datastore, while
 * another thread is waiting for the register system.
 * @version 5.3.1
 */
  internal class RegisterDatastoreAction {
    private TestManager tm;
    private string datastore;
    private string datastoreLogicalName;

/**
 * Constructor.
 * @roseuid 4341C4190290
 */
    public RegisterDatastoreAction(string datastore, string logicalName) {      this.datastore = datastore;
      this.datastoreLogicalName = logicalName;
      tm = TestManager.GetInstance();
    }

/**
 * Register a datastore.
 * @roseuid 4341C4190294
 */
    public void Run() {
      // Without a TestManager instance or a login, registration is silently skipped.
      if (tm == null || !tm.IsLoggedIn()) {
        return;
      }

      rational_ide ide = rational_ide.GetIDE();
      try {
        if (ide != null) {
          // Paired with SetOperationCompleted in finally, so the IDE is marked complete even when
          // registration throws.
          ide.SetOperationStarted();
        }
        tm.RegisterDatastore(datastore, datastoreLogicalName);
      } catch (TestManagerException e) {
        // Only TestManagerException becomes a warning; other exceptions reach the caller.
        string message = e.Message;
        UIMessage msgUI = new UIMessage();
        msgUI.ShowWarning(message);
      } finally {
        if (ide != null) {
          ide.SetOperationCompleted();
        }
      }
    }
  }
}
