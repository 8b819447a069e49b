/*
 * Opens the interface-summary help for one test object, using the script name, test object name
 * and datastore that the caller supplies. The stored values are passed unchanged to the help
 * service when Run is called.
 */
using rational_ide = Rational.Test.Ft.VisualStudio.rational_ide;
using Rational.Test.Ft.VisualStudio.Dialogs;
using Rational.Test.Ft.Services.Ide;
using Rational.Test.Ft.Application;

internal class InterfaceSummaryAction
{
    private string testObjectName;
    private string datastore;
    private string script;

    public InterfaceSummaryAction(string datastore, string script, string testObjectName)
    {
        this.testObjectName = testObjectName;
        this.datastore = datastore;
        this.script = script;
    }

    /// <summary>
    /// Builds a new help service for the current IDE on each call and shows help for the stored
    /// script, object and datastore.
    /// </summary>
    public void Run()
    {
        InterfaceSummaryHelpService summaryService =
            new InterfaceSummaryHelpService(rational_ide.GetIDE(), new UIMessage());
        summaryService.ShowHelp(script, testObjectName, datastore);
    }
}
