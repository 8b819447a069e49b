using System;
using System.Collections;

using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Services;

using Rational.Test.Ft.VisualStudio;
using Rational.Test.Ft.VisualStudio.Dialogs;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.VisualStudio.Cm
{
	internal class ListItem : BaseItem
	{
		// the enumerator for the selection list.
		IEnumerator						m_eList;

		// This is a copy of the original that has items removed if the permission
		// will be NOT_ALLOWED.
		FileLinkedList					m_filteredList	= new FileLinkedList();

		public ListItem(IEnumerator eSelectionList, CMOperation eOperation, bool bConvertHijackToCheckout) : base(eOperation, bConvertHijackToCheckout)
		{
			m_eList			= eSelectionList;
			// Each selection item's lookup must already be done, since its permission is read
			// here.
			BuildFilteredFileList();
		}
		
		protected override FileLinkedList GetFilteredFileList()
		{
			return m_filteredList;
		}
		
		protected void BuildFilteredFileList()
		{
			ISelectionItem item = null;
			//////////////////////////////////////////////////////////////////
			// lookup attributes must be called before this method is called
			while (m_eList.MoveNext())
			{
				item = (ISelectionItem) m_eList.Current;
				//////////////////////////////////////////////////////////////
				// For each datastore in the selection list, we must register the helper
				// types for the datastore.
				if (item is DatastoreItem)
				{
					((DatastoreItem) item).RegisterTypes();
				}
				
				//////////////////////////////////////////////////////////////
				// this step basically only copies if allowed and maybe allowed
				if (item.GetPermission() != CMItemStatus.NOT_ALLOWED)
				{
					item.FilteredAdd(m_filteredList);
				}
			}
			
			//This code uses the attributes of the last item on the list
			m_attrib = item.GetAttributes();
		}

		public void Run()
		{
			UIFeedback feedback = null;
			try
			{
				feedback = new UIFeedback(); 
				ShowCancelIfAppropriate(feedback, m_eOperation);
				int iTotalCount = GetFeedbackItemCount() * (m_filteredList.Count);
				CMListTransaction cmd;
				if (m_eOperation == CMOperation.ADDTOCM_OPERATION) 
				{
					// Add-to-CM gets 4 extra progress steps on top of the per-file count.
					int iAddItems = 4;
					iTotalCount += iAddItems;
				}
				feedback.SetItemCount(iTotalCount, 3);
				cmd = new CMListTransaction(feedback);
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
