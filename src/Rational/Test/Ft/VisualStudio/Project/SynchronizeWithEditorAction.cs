using System;
using EnvDTE;
using System.IO;
using Rational.Test.Ft;
using Rational.Test.Ft.VisualStudio.Cm;

namespace Rational.Test.Ft.VisualStudio.Project
{
	/// <summary>
	/// Action to synchronize the contents of VSEditor with an item seleced in
	/// the project browser.
	/// </summary>
	public class SynchronizeWithEditorAction
	{
		private EnvDTE.DTE dte;
		private String scriptName;

		/// <summary>
		/// Class constructor.
		/// </summary>
		public SynchronizeWithEditorAction(EnvDTE.DTE dte, String scriptName)
		{
			this.dte = dte;
			this.scriptName = scriptName;
		}

		/// <summary>
		/// Entry point for the menu command
		/// </summary>
		public void Run()
		{
			// the editor should be open at this point, so we can start the match from here
			Window solutionExplorer = dte.Windows.Item(EnvDTE.Constants.vsext_wk_SProjectWindow);

			// The Solution Explorer is activated first so that selecting the item below reaches
			// its tree.
			solutionExplorer.Activate();

			UIHierarchy hierarchy = (UIHierarchy)solutionExplorer.Object;

			// get current editor after we have activated the solution explorer
			String solutionName = FixSolutionName(dte.Solution.FileName);

			EnvDTE.Document document = dte.ActiveDocument;
			// Throws if no document is active; the caller must have the script open in an editor.
			String projectName = FixProjectName(document.ProjectItem.ContainingProject.Name);

			// convert these dot string into path elements
			String scriptDedotted = scriptName.Replace('.','\\');

			// select the item now
			hierarchy.GetItem(solutionName+"\\"+projectName+"\\"+scriptDedotted).Select(vsUISelectionType.vsUISelectionTypeSelect);
		}

		private String FixSolutionName(String name)
		{
			name = new System.IO.FileInfo(name).Name;
			int pos = name.LastIndexOf('.');
			
			if (pos == -1)
				return name;
		
			return name.Substring(0, pos);
		}

		private String FixProjectName(String name)
		{
			// The last " - " and all that follows it is dropped, so "Proj - Tool" gives "Proj".
			int pos = name.LastIndexOf(" - ");
			
			if (pos == -1)
				return name;
		
			return name.Substring(0, pos);
		}
	}
}
