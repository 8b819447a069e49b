/*
 * Treats a folder as a FileItem. It reuses the single-detail setup of the FileItem constructor and
 * then relabels the type as FOLDER. Run always shows feedback and sends the folder through a
 * CMFolderTransaction.
 */
using Rational.Test.Ft.Cm;

using EnvDTE;

using Rational.Test.Ft.VisualStudio;
using Rational.Test.Ft.VisualStudio.Cm;
using Rational.Test.Ft.VisualStudio.Dialogs;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Services;

namespace Rational.Test.Ft.VisualStudio.Cm
{
	internal class FolderItem : FileItem
	{
		public FolderItem(string sPath, CMOperation eOperation, bool bConvertHijackToCheckout) :
				base(sPath, eOperation, bConvertHijackToCheckout)
		{
			m_eType 	= CMItemType.FOLDER;
		}
		
		public override void Run()
		{
			UIFeedback feedback = null;
			try
			{
				string sPath = m_file.GetPath();

				//////////////////////////////////////////////////////////////////
				// bright idea... a folder with all the stuff! 
				feedback = new UIFeedback();
				ShowCancelIfAppropriate(feedback, m_eOperation);
				feedback.SetItemCount(GetFeedbackItemCount(), 3);
				// Unlike the file transaction, this one also receives the datastore location.
				CMFolderTransaction cmd = new CMFolderTransaction(sPath, m_sDatastoreLocation, feedback);
				RunInternal(cmd);
			}
			finally
			{
				if (feedback != null)
				{
					feedback.Done();
				}
			}
		}
	}
}
