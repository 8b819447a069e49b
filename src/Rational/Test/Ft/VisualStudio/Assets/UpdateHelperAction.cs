/*
 * Regenerates the helper class for the script in the active editor document. Run turns the
 * document path, relative to its project folder, into a dotted script name, asks that project's
 * client to recreate the helper, shows any failure as a warning, and then reopens the file.
 */
using System;
using EnvDTE;
using System.IO;
using Rational.Test.Ft.Application;
using Rational.Test.Ft.VisualStudio.Dialogs;

namespace Rational.Test.Ft.VisualStudio.Assets
{
	/// <summary>
	/// Implements the desired action of 'Update Helper' command.
	/// </summary>
	internal class UpdateHelperAction
	{
		private DTE dte;	


		public UpdateHelperAction(DTE dte)
		{
			this.dte = dte;
		}


		/// <summary>
		/// Runs the action.
		/// </summary>
		public void Run()
		{
			Document doc = dte.ActiveDocument;
			if ((TextDocument)doc.Object("TextDocument") != null)
			{
				FileInfo file = new FileInfo(doc.FullName);
				string projectName = dte.ActiveDocument.ProjectItem.ContainingProject.FileName;
				projectName = new FileInfo(projectName).Directory.FullName;
				// The file must lie under the project folder for this substring to work. For
				// example, project folder C:\p and file C:\p\Scripts\Login.vb give
				// "\Scripts\Login.vb", then "\Scripts\Login", and finally "Scripts.Login" once the
				// leading dot is trimmed.
				string dir = file.FullName.Substring(projectName.Length);
				string scriptName = dir.Substring(0, dir.Length - file.Extension.Length);
				dir = scriptName.Replace(Path.DirectorySeparatorChar.ToString(), ".").Trim(new char[] { '.' });

				rational_ft_client ftc = FtClientManager.GetClient(projectName, false);
                
				try
				{
					ftc.RecreateHelper(dir);
				}
				catch (Exception ex)
				{
					new UIMessage().ShowWarning(ex.Message + " " + ex.ToString());
				}
				// open the updated file instead of the modified one
				dte.OpenFile(EnvDTE.Constants.vsViewKindPrimary, file.FullName).Visible = true;
			}
		}
	}
}
