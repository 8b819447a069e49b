using System;
using System.IO;
using System.Windows.Forms;
using System.Text;

using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.VisualStudio.Dialogs;

using Rational.Test.Ft.Util;
using Rational.Test.Ft.Util.File;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Services.Ide;
using Rational.Test.Ft.VisualStudio;
using Rational.Test.Ft.VisualStudio.Cm;

using EnvDTE;
using Message = Rational.Test.Ft.Util.Message;
// Make sure teh weird namespaces always work. Wixtomsbuild has a local override.
namespace WixToMSBuild.VSIP.Project 
{}

namespace Rational.Test.Ft.VisualStudio.Project 
{
	/// <summary>
	/// Deletes a file in various ways
	/// </summary>
	internal class DeleteAction : BaseAction
	{
		// File types reported by the file manager
		private const int MAP_FILE_TYPE = 4;
		/// <summary>
		/// These numbers are matched against FileManager.GetFileType, not against BaseAction's type
		/// constants.
		/// </summary>
		private const int DATAPOOL_FILE_TYPE = 42;

		// CC additions...
		private PathUtil m_util = new PathUtil();

		// Fields
		private string m_sPath;
		private int m_nType;
		private DeleteHow m_eHow;
	
		public DeleteAction(string sPath, int nType, DeleteHow eHow)
		{
			m_sPath = sPath;
			m_nType = nType;
			m_eHow = eHow;
		}

		public bool Run()
		{
			// CM state is read before the switch but used only for PROJECT.
			ClearCaseState ccItem= ClearCase.GetInstance().GetState(m_sPath);
			UIFeedback uiFeedback = new UIFeedback();
			UIMessage uiMessage = new UIMessage();

			// Any other DeleteHow value deletes without CM.
			bool deleteUnderCM = (m_eHow == DeleteHow.DELETE_FROM_CM);
			
			try
			{
				// Types not listed in the switch do nothing and return true.
				switch (m_nType)
				{
					case PROJECT:
						// The folder that holds the project is its parent directory.
						string parentDir = Path.GetDirectoryName(m_sPath);
						DeleteActionService.DeleteProject(m_sPath, parentDir, ccItem.IsUnderCM(), deleteUnderCM, uiMessage);
						break;
					case SCRIPT:
						string scriptDS = m_util.GetDatastoreFromFileName(m_sPath);
						string scriptUID = m_util.StripExtension(m_util.GetDatastoreRelativeFileName(scriptDS, m_sPath));
						StringBuilder scriptErrors = new StringBuilder();
						DeleteActionService.DeleteScript(scriptUID, m_sPath, scriptDS, deleteUnderCM, scriptErrors, uiFeedback);
						break;
					case FILE:
						string fileDS = m_util.GetDatastoreFromFileName(m_sPath);
						int fileType = FileManager.GetFileType(FileManager.GetFileSuffix(m_sPath));
						if (fileType == MAP_FILE_TYPE) {
							DeleteActionService.DeleteMap(m_util.GetDatastoreRelativeFileName(fileDS, m_sPath), m_sPath, fileDS, deleteUnderCM, uiFeedback, uiMessage);
						} else if (fileType == DATAPOOL_FILE_TYPE) {
							DeleteActionService.DeleteDatapool(m_util.GetDatastoreRelativeFileName(fileDS, m_sPath), m_sPath, fileDS, deleteUnderCM, uiFeedback, uiMessage);
						} else {
							// Generic asset types
							DeleteActionService.DeleteFile(m_sPath, fileDS, deleteUnderCM, uiFeedback);
						}
						break;
					case DIRECTORY:
						string folderDS = m_util.GetDatastoreFromFileName(m_sPath);
						// Both branches call DeleteFolder with the same arguments, so a null
						// datastore still goes through.
						if (folderDS != null) {
							string relDirPath = m_util.GetDatastoreRelativeFileName(folderDS, m_sPath);
							DeleteActionService.DeleteFolder(m_sPath, folderDS, deleteUnderCM, uiFeedback);
						} else {
							DeleteActionService.DeleteFolder(m_sPath, folderDS, deleteUnderCM, uiFeedback);
						}
						break;
				}
			} catch (RationalCMInterruptedException) {
				return false;
			} catch (System.Exception rce) {
				string title = Message.Fmt("ide.tool_title");
				string msg = rce.Message;
				if ( msg != null && msg.Length > 0 ) {
					MessageBox.Show(msg, title);
				}
				return false;
			}
			finally {
				uiFeedback.Done();
			}
			return true;
		}
	}

	/// <summary>
	/// Determines how we should delete thsi object,
	/// </summary>
	internal class CanDeleteAction : BaseAction
	{
		private PathUtil m_util = new PathUtil();

		private string m_sPath;
		public CanDeleteAction(string sPath)
		{
			m_sPath = sPath;
		}

		/// <summary>
		/// Chooses the delete mode: under CM the user is asked, and the answer depends on a dynamic
		/// or snapshot view and on checkout; outside CM the file system is used.
		/// </summary>
		public DeleteHow Run()
		{
			try {
				ClearCase clearCase = ClearCase.GetInstance();
				bool isDynamicView = clearCase.IsDynamicView(m_sPath);
				ClearCaseState state = clearCase.GetState(m_sPath);
				DiskObj diskObj = new DiskObj(m_sPath);
				UIMessage uiMessage = new UIMessage();

				if ( state.IsUnderCM() ) {
					if (isDynamicView) {
						if (state.IsCheckedOutSelf()) {
							if (uiMessage.AskYesNoQuestion(Message.Fmt("rftvsnet.deleteaction.confirmccdynamicco", diskObj.GetName()))) {
								// if yes, delete under CC
								return DeleteHow.DELETE_FROM_CM;
							} else {
								// if no, delete just the file
								return DeleteHow.DELETE_FROM_FILE_SYSTEM;
							}
						} else {
							// Not checked out or (is checked out to other user)
							if (uiMessage.AskYesNoQuestion(Message.Fmt("rftvsnet.deleteaction.confirmccdynamicnotco", diskObj.GetName()))) {
								// if yes, delete under CC
								return DeleteHow.DELETE_FROM_CM;
							} else {
								// if no, don't delete
								return DeleteHow.DELETE_FROM_PROJECT;
							}
						}
					} else {
						// In a snapshot view
						if (uiMessage.AskYesNoQuestion(Message.Fmt("rftvsnet.deleteaction.confirmccsnapshot", diskObj.GetName()))) {
							return DeleteHow.DELETE_FROM_CM;
						} else {
							// if no, delete just the file
							return DeleteHow.DELETE_FROM_FILE_SYSTEM;
						}
					}
				} else {
					// Not under CM; the caller asks for confirmation
					return DeleteHow.DELETE_FROM_FILE_SYSTEM;
				}
			} catch (System.Exception ) {
				// Per spec, if there is some error, delete from project.
				return DeleteHow.DELETE_FROM_PROJECT;
			}
		}
	}
}
