using System;
using System.IO;
using System.Collections;
using EnvDTE;
using WixToMSBuild.VSIP.Project;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.VisualStudio.Dialogs;
using Rational.Test.Ft.Services.Ide;

namespace Rational.Test.Ft.VisualStudio.Project 
{
	/// <summary>
	/// Refreshes the datastore loaded as a solution. 
	/// </summary>
	public class RefreshDatastoreAction
	{
		public const int O_UPDATE_NATURE = 0x01;
		public const int O_UPDATE_TM_ASSOC = 0x02;

		public const int V_UPDATE_NATURE = 0x01;
		public const int V_UPDATE_TM_ASSOC = 0x02;

		private DTE dte;
		private string projectToRefresh;
		private int optionValue;
		/// <summary>
		/// Maps script-source UIDs to the first project name seen, to warn when two projects share
		/// a datastore; it is cleared at the start of each Run.
		/// </summary>
		private Hashtable ssUIDs = new Hashtable();

		public RefreshDatastoreAction(DTE dte, string project, int optionValue)
		{
			this.dte = dte;
			// The folder match in Run ignores case.
			projectToRefresh = project.ToLower();

			// By default only the TM association is updated.
			this.optionValue = V_UPDATE_TM_ASSOC;
			// A zero option means the default, Test Manager association only.
			if (optionValue != 0) {
				this.optionValue = optionValue;
			}
		}

		/// <summary>
		/// To allow more extensible code, and so that we can subclass this even further to change
		/// the behavior of how we refresh things, we can add multiple of these methods to this class to 
		/// redefine what we do for each file.
		/// </summary>
		virtual internal void InvokeOperation(EnvDTE.Project project, UIMessage uiMessage, Rational.Test.Ft.Services.IActionMonitor uiFeedback)
		{
			if (project == null)
				return;

			FileInfo datastoreProjectFile = new FileInfo(project.FullName);
			if (!datastoreProjectFile.Exists) {
				DisconnectFromMissingProject(project, uiMessage);
				return;
			}

			// Use directory to get name, makes easier to read.
			string dsPath = datastoreProjectFile.DirectoryName;
			// To detect when there are multiple projects with the same datastore "uid".
			// This should never happen (?), but if it does we should try to warn the user.
			string projName = project.Name;
			string ssUID = Rational.Test.Ft.Script.Impl.DatastoreDefinition.Get(dsPath).GetScriptSourceUID();
			if (ssUID != null) {
				if (ssUIDs.ContainsKey(ssUID)) {
					string firstProjName = (string)ssUIDs[ssUID];
					uiMessage.ShowWarning(Message.Fmt("vs.refreshdatastoresaction.dup.ds.connections", firstProjName, projName));
				}
				// The first project keeps the uid; a later one is warned of and still refreshed.
				else
					ssUIDs.Add(ssUID, projName);
			}

			// calls into action for each like type we want to reset.
			RefreshDatastoreService creator = new RefreshDatastoreService(dsPath, projName, uiMessage, uiFeedback);
			if ( (optionValue & O_UPDATE_TM_ASSOC) != 0) {
				creator.RefreshTMRegistration();
			}

			// Forces a refresh of the datastore definition.
			Rational.Test.Ft.Script.Impl.DatastoreDefinition.Get(dsPath, true, true);
		}

		/// <summary>
		///	Main entry section. 
		/// </summary>
		public virtual void Run()
		{
			UIFeedback uiFeedback = new UIFeedback();
			UIMessage uiMessage = new UIMessage();
			Projects projs = dte.Solution.Projects;
			// Progress is scaled to 1000 units per project.
			uiFeedback.BeginTask(Message.Fmt("vs.refreshdatastoresaction.desc"), projs.Count * 1000);

			try {
				ssUIDs.Clear();
				// DTE project collections are 1-based.
				for (int i = 1; i <= projs.Count; i++) {
					try {
						EnvDTE.Project project = projs.Item(i);
						string projFile = project.FullName;
						if (projectToRefresh != null && !projectToRefresh.Equals(""))
						{
							// If refreshing a project other than a DS
							if (rational_ide.IsProjectOf(projFile, projectToRefresh))
							{
								InvokeOperation(project, uiMessage, uiFeedback);
								break; // only need to do this once.
							}
						} else 
							InvokeOperation(project, uiMessage, uiFeedback);
					} catch (System.Exception e) {
						uiMessage.ShowThrowableAsError(e);
					}
					if (uiFeedback.IsCanceled()) {
						uiFeedback.Done();
						break;
					}
				}
			} finally {
				uiFeedback.Done();
			}
		}

		/// <summary>
		/// Only the two known bits are changed; other option values are ignored.
		/// </summary>
		public virtual void SetRefreshOption(int option, bool doit)
		{
			switch (option) {
				case O_UPDATE_NATURE:
					if (doit)
						optionValue = optionValue | O_UPDATE_NATURE;
					else
						optionValue = optionValue & ~O_UPDATE_NATURE;
					break;

				case O_UPDATE_TM_ASSOC:
					if (doit)
						optionValue = optionValue | O_UPDATE_TM_ASSOC;
					else
						optionValue = optionValue & ~O_UPDATE_TM_ASSOC;
					break;
			}
		}

		/*
		 * Remove the project from the hierarchy
		 */
		private void DisconnectFromMissingProject(EnvDTE.Project project, UIMessage uiMessage)
		{
			string projectName = project.Name;
			uiMessage.ShowWarning(Message.Fmt("vs.cantfind_datastore", projectName));
			try {
				// Remove this project by request from the datastore.
				dte.Solution.Remove(project);
			} catch (System.Exception ) {}
		}
	}
}
