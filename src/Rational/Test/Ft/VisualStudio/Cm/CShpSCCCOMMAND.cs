namespace Rational.Test.Ft.VisualStudio.Cm
{
	/// <summary>
	/// Source-control command codes; the order sets the values, starting at 0, so new entries
	/// belong at the end.
	/// </summary>
	public enum CShpSCCCOMMAND
	{
		/// <summary>
		/// Explicitly 0; each following entry is one higher.
		/// </summary>
		SCC_COMMAND_GET = 0,					// Gets the latest project from source control, creates the project or project files if they do not exist locally. 
		SCC_COMMAND_CHECKOUT,   				// Checks out a project from source control. 
		SCC_COMMAND_CHECKIN,    				// Checks in a project to source control.
		SCC_COMMAND_UNCHECKOUT, 				// Discards changes, the project and its files on local disk are restored to their state at the time of GetLatestVersion.
		SCC_COMMAND_ADD,        				// Adds an item to source control. Sccstore does nothing with the files, your driver needs to add them.
		SCC_COMMAND_REMOVE,     				// Removes an item from source control. Sccstore does nothing with the files, your driver needs to remove them.
		SCC_COMMAND_DIFF,       				// Obtains a diferential listing of the changes made to a file/project since last checkout.
		SCC_COMMAND_HISTORY,    				// Obtains version history of a file or project name from source control.
		SCC_COMMAND_RENAME,     				// The driver has the options to let the environment handle renaming, or do it internal using this SCC command.
		SCC_COMMAND_PROPERTIES, 				// Opens a dialog box for source control providers to support any source control features not supported in this specification, such as setting source control options and properties
		SCC_COMMAND_OPTIONS						// Opens a dialog box for source control providers supporting any source control configuration features
	}
}
