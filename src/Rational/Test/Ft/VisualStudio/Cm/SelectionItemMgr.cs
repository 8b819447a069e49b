/*
 * Collects the paths the user picked for a ClearCase operation, turns them into selection items,
 * drives the details dialog and runs the operation. Append adds the paths. BuildSelectionList then
 * creates a script, file, datastore or folder item for each path and creates the dialog that
 * SelectionChanged, DoesProblemCauseCancel and RequestMastership rely on. DoesProblemCauseCancel
 * shows that dialog when an item reports a problem, and Run performs the operation and records
 * whether it failed. m_selectedItem is shared state: the viewer handlers and the dialog setup set
 * it, and the detail view and error message follow it.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

using Rational.Test.Ft.VisualStudio.Dialogs;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Script.Impl;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Cm
{
	/// <summary>
	/// manages all items user has selected
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)] 
	public class SelectionItemMgr 
	{
		/// <summary>
		/// These are column indexes of list view subitems. The script viewer holds the element name
		/// and the datastore, and the detail viewer holds the file name in its own column 1.
		/// </summary>
		private const int SCRIPT_NAME_COLUMN = 1;
		private const int DATASTORE_COLUMN = 2;
		private const int FILE_NAME_COLUMN = 1;

		private ClearCaseDetailsDialog m_detailForm;
		private CMOperation m_eOperation;
		private ISelectionItem m_selectedItem;
		private bool m_bConvertHijackToCheckout;
		/// <summary>
		/// This flag is set when an exception escapes Run and is never cleared, so
		/// IsProblemInOperation keeps reporting the failure for the lifetime of this manager.
		/// </summary>
		private bool problem_in_operation;

		protected ArrayList m_fileList = new ArrayList();
		protected ArrayList m_selectionList = new ArrayList();
		protected PartitionMgr m_partitionMgr = new PartitionMgr();

		public SelectionItemMgr()
		{			

		}

		/// <summary>
		/// Returns the index of the first item that reports a problem, or -1 when no item does or
		/// the list is empty; SelectFirstProblem uses the same index as the viewer row.
		/// </summary>
		private int GetIndexOfProblem()
		{
			for (int nIndex = 0; nIndex < m_selectionList.Count; ++nIndex)
			{
				if (((ISelectionItem)m_selectionList[nIndex]).IsProblem())
				{
					return nIndex;
				}				
			}
			return -1;
		}

		/// <summary>
		/// Rebuilds the script viewer from the list. If the previously selected item is gone, the
		/// last item becomes selected, or none when the list is empty. Every item refreshes the
		/// detail viewer in turn, so the selected item refreshes it once more at the end to leave
		/// its own details showing.
		/// </summary>
		public void RefreshViewer(ListView scriptViewer, ListView detailViewer, Label labelError)
		{
			ISelectionItem selectedItem = null;
			scriptViewer.Items.Clear();

			// need to determine if current m_selectedItem exists in the new m_selectionList, 
			// if so put it back in focus again
			bool bSelectedItemExists = false;			
			IEnumerator iter = m_selectionList.GetEnumerator();
			while(iter.MoveNext())
			{
				ISelectionItem item = (ISelectionItem)iter.Current;
				selectedItem = item;
				if (item == this.m_selectedItem)
				{
					bSelectedItemExists = true;
				}

				// update information
				item.RefreshViewer(detailViewer, labelError);
				ListViewItem lvi = new ListViewItem();
				item.AddToScriptViewer(scriptViewer, lvi);
			}
			
			if (!bSelectedItemExists)
			{
				m_selectedItem = selectedItem;
			}
			// The details shown are those of the selected item.
			if (m_selectedItem != null)
				m_selectedItem.RefreshViewer(detailViewer, labelError);
		}


		public bool IsProblemSomeItem()
		{
			int nIndex = GetIndexOfProblem();
			if (nIndex == -1)
			{
				return false;
			}
			return true;
		}

		#region Append
		public void Append(String sPath)
		{			
			m_fileList.Add(sPath);
		}
		#endregion Append

		private ISelectionItem FindByIndex(int nIndex)
		{
			if ((nIndex >= 0) && (nIndex < m_selectionList.Count))
			{
				return (ISelectionItem)m_selectionList[nIndex];
			}
			return null;
		}

		public void SelectFirstProblem(ListView viewer)
		{
			int nIndex = GetIndexOfProblem();
			if (nIndex != -1) 
			{
				viewer.Items[nIndex].Selected = true;
				m_selectedItem = FindByIndex(nIndex);
			}			
		}

		/// <summary>
		/// Returns the first item whose element name and datastore both compare equal with
		/// CompareTo, or null when no item matches.
		/// </summary>
		public ISelectionItem FindByName(string sDatastore,
										 string sElementName)
		{
            string sItemDatastore, sItemElement;

			for (int nIndex = 0; nIndex < m_selectionList.Count; ++nIndex)
			{
				ISelectionItem item = (ISelectionItem)m_selectionList[nIndex];
                sItemElement = item.GetElementName();
                sItemDatastore = item.GetDatastore();

                if ((sElementName.CompareTo(sItemElement) == 0) &&
                    (sDatastore.CompareTo(sItemDatastore) == 0))
                {
                    return item;
                }
            }
			return null;
		}
		
		/// <summary>
		/// Handles a click in the script viewer. The row's name and datastore columns locate the
		/// item, which becomes selected, refills the detail viewer, sets the header label and
		/// selects its worst file. m_detailForm must already exist from BuildSelectionList.
		/// </summary>
		public void SelectionChanged(ListView view,
			                 ListViewItem lvi,
							 Label labelDetail,
							 Label labelError)
		{
			if ((view == null) || (lvi == null)) return;
			String sElementName, sDatastore;
			sElementName = lvi.SubItems[SCRIPT_NAME_COLUMN].Text;
			if (sElementName == null)
			{
				return;
			}
			sDatastore = lvi.SubItems[DATASTORE_COLUMN].Text; 

			// make sure this element exists
			ISelectionItem item = FindByName( sDatastore, sElementName);
			if (item == null) return;
			m_selectedItem = item;

			ListView detailViewer = m_detailForm.GetDetailViewer();
			if (detailViewer != null)
			{
				BaseItem.RemoveFromViewer(detailViewer);
				item.AddItemsToDetailViewer(detailViewer);
				detailViewer.Refresh();
			}
			string detailHeader = Message.Fmt("wsw.label_files", sElementName);
			labelDetail.Text = detailHeader;
			item.SelectDetailItemWithWorstProblem(detailViewer, labelError);
		}

		/// <summary>
		/// Handles a click in the detail viewer. The file name column locates the detail within the
		/// selected item, which records it as its selected file, and the dialog shows the detail's
		/// error message, or a single space when it has none. Nothing happens when no item is
		/// selected or no detail matches.
		/// </summary>
		public void DetailSelectionChanged(ListView view,
							  ListViewItem lvi)
		{
			if ((null != view) && (null != lvi))
			{
				String sBackingStoreName = lvi.SubItems[FILE_NAME_COLUMN].Text;

				if (m_selectedItem != null)
				{
					ItemDetail detail = m_selectedItem.FindByName(sBackingStoreName);
					if (detail != null)
					{
						m_selectedItem.SetSelectedFile(detail);
						string errorMessage = detail.GetErrorMessage();
						if (errorMessage == null)
						{
							errorMessage = " ";
						}

						if (m_detailForm != null)
						{
							m_detailForm.SetErrorMessage(errorMessage);
						}
					}
				}
			}
		}

		/// <summary>
		/// This check and the next two return true as soon as any item qualifies, and false for an
		/// empty list.
		/// </summary>
		public bool ShouldDisplayRequestMastership()
		{
			for (int nIndex = 0; nIndex < m_selectionList.Count; ++nIndex)
			{
				if (((ISelectionItem)m_selectionList[nIndex]).ShouldDisplayRequestMastership())
				{
					return true;
				}				
			}
			return false;
		}

		public bool IsHijacked()
		{
			for (int nIndex = 0; nIndex < m_selectionList.Count; ++nIndex)
			{
				if (((ISelectionItem)m_selectionList[nIndex]).IsHijacked())
				{
					return true;
				}				
			}
			return false;			
		}

		public bool CanOperate()
		{
			for (int nIndex = 0; nIndex < m_selectionList.Count; ++nIndex)
			{
				if (((ISelectionItem)m_selectionList[nIndex]).CanOperate())
				{
					return true;
				}				
			}
			return false;			
		}

		private string GetErrorMessage()
		{
		   	if (m_selectedItem != null)
			{	   
		   	    return m_selectedItem.GetErrorMessage();
			}
			return null;		
		}

		/// <summary>
		/// Appends to the current selection list rather than replacing it, and creates a new
		/// m_detailForm on each call.
		/// </summary>
		public void BuildSelectionList(CMOperation eOperation, string sComment)
		{
			ScriptDefinition scriptDef = null;
			bool bScriptExists = true;

			m_eOperation = eOperation;

			m_detailForm = new ClearCaseDetailsDialog(this);
			IActionMonitor uiFeedback;
			// A progress window is shown only for more than two files: three paths get UIFeedback,
			// and two get the silent NullActionMonitor.
			if (m_fileList.Count > 2)
			{
				uiFeedback = new UIFeedback();
			}
			else
			{
				uiFeedback = new NullActionMonitor();
			}
			uiFeedback.SetItemCount(m_fileList.Count, 3);

			// Update selection list per file
			try
			{
				for (int i = 0; i < m_fileList.Count; i++)
				{
					// Cancelling through CheckCancel raises RationalCMInterruptedException, which
					// discards every item gathered so far.
					DiskObj diskobj = new DiskObj((string)(m_fileList[i]));
					string sFormat = Message.Fmt("wsw.feedback_lookup", diskobj.GetName());
					uiFeedback.Verbose(sFormat);
					uiFeedback.CheckCancel();				

					string sFilePath = (string)m_fileList[i];
					CMItemType itemType = BaseItem.GetItemType(sFilePath);
					switch(itemType)
					{
					case CMItemType.SCRIPT:
						// A script path is resolved to its datastore and to a datastore-relative
						// name without suffix before it is loaded. If any of these steps throws,
						// the path is skipped.
						bScriptExists = true;
						try
						{
							string sDatastoreAbsPath = DatastoreDefinition.GetDatastorePathForFile(new FileInfo(sFilePath));
							sFilePath = FileManager.StripFileSuffix(sFilePath);
							PathUtil pathUtil = new PathUtil();
							string sScriptName = pathUtil.GetDatastoreRelativeFileName(sDatastoreAbsPath, sFilePath);

							scriptDef = ScriptDefinition.Load(sDatastoreAbsPath, sScriptName);
						}
						catch (Exception)
						{
							bScriptExists = false;
						}
	
						if (bScriptExists)
						{
							ScriptItem scriptItem = new ScriptItem(scriptDef, m_eOperation, m_bConvertHijackToCheckout);
							scriptItem.SetComment(sComment);
							m_selectionList.Add(scriptItem);
						}
						break;

					case CMItemType.FILE:
						FileItem item = new FileItem(sFilePath, m_eOperation, m_bConvertHijackToCheckout);
						item.SetComment(sComment);
						m_selectionList.Add(item);
						break;
						
					case CMItemType.DATASTORE:
						DatastoreItem datastoreItem = new DatastoreItem(sFilePath, m_eOperation, m_bConvertHijackToCheckout);
						datastoreItem.SetComment(sComment);
						m_selectionList.Add(datastoreItem);
						break;
					
					case CMItemType.FOLDER:
						FolderItem folderItem = new FolderItem(sFilePath, m_eOperation, m_bConvertHijackToCheckout);
						folderItem.SetComment(sComment);
						m_selectionList.Add(folderItem);
						break;
					}
				}
			} 
			catch (RationalCMInterruptedException)
			{
				//
				// Clear the list as operation has been interrupted
				//
				m_selectionList = new ArrayList();
			}
			finally 
			{
				uiFeedback.Done();
			}
		}

		/// <summary>
		/// Returns true only when some item has a problem and the user cancels the dialog. With no
		/// problem, the dialog is not shown and the method returns false.
		/// </summary>
		public bool DoesProblemCauseCancel()
		{
			if (this.IsProblemSomeItem())
			{				
				bool bHijacked = IsHijacked();
				bool bShouldDisplayRequestMastership = ShouldDisplayRequestMastership();
				m_detailForm.Initialize(bShouldDisplayRequestMastership, bHijacked);
				// The script viewer is filled first because SelectFirstProblem sets m_selectedItem
				// there, and AddItemsToDetailViewer and GetErrorMessage then use it.
				AddItemsToScriptViewer();
				AddItemsToDetailViewer();				
				m_detailForm.SetErrorMessage(GetErrorMessage());				
				if (m_detailForm.ShowDialog() == DialogResult.Cancel)
				{										
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Passes the choice only to items that are hijacked now; the m_bConvertHijackToCheckout
		/// field given to new items stays as it is.
		/// </summary>
		public void SetConvertHijackToCheckout(bool bConvertHijackToCheckout)
		{
			for (int nIndex = 0; nIndex < m_selectionList.Count; ++nIndex)
			{		
				ISelectionItem item = ((ISelectionItem)m_selectionList[nIndex]);
				if (item.IsHijacked())
				{
					item.SetConvertHijackToCheckout(bConvertHijackToCheckout);
				}				
			}
		}

		private void AddItemsToDetailViewer()
		{
			if (m_detailForm != null)
			{
				ListView viewer = m_detailForm.GetDetailViewer();
				m_selectedItem.AddItemsToDetailViewer(viewer);
			}
		}

		protected void AddItemsToScriptViewer()
		{
			if (m_detailForm != null)
			{
				ListView viewer = m_detailForm.GetScriptViewer();
				for (int nIndex = 0; nIndex < m_selectionList.Count; ++nIndex)
				{			
					ISelectionItem item = ((ISelectionItem)m_selectionList[nIndex]);
					ListViewItem lvi = new ListViewItem();
					item.AddToScriptViewer(viewer, lvi);
				}
				SelectFirstProblem(viewer);
			}
		}

		/// <summary>
		/// Requests mastership for the selected item, grays the request button and starts the
		/// shared poller.
		/// </summary>
		public void RequestMastership()
		{
			m_selectedItem.RequestMastership(this);
			m_detailForm.GrayRequestMastershipButton();
			MastershipPoller.GetInstance().Poll();
		}

		/// <summary>
		/// When a request completes, the dialog is told whether any item still needs the request
		/// mastership button.
		/// </summary>
		public void MastershipStateChanged(bool bRequestComplete)
		{
			if (bRequestComplete)
			{
				bool bShouldDisplayRequestMastership = ShouldDisplayRequestMastership();
				m_detailForm.MastershipStateChanged(bShouldDisplayRequestMastership);
			}
		}

        public bool IsProblemInOperation()
        {
            return problem_in_operation;
        }
		
		public void Run()
		{	
            try
            {
                // When adding to source control, the partition manager groups the items, and each
                // group runs together as one ListItem.
                if (m_eOperation == CMOperation.ADDTOCM_OPERATION)
                {
                    //
                    // Collect stragglers, ie shared datastore files first
                    //
                    for (int nIndex = 0; nIndex < m_selectionList.Count; ++nIndex)
                    {
                        m_partitionMgr.Add(((ISelectionItem)m_selectionList[nIndex]));
                    }

                    IDictionaryEnumerator enumerator = m_partitionMgr.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        ListItem item = new ListItem(((ArrayList)enumerator.Value).GetEnumerator(), m_eOperation, m_bConvertHijackToCheckout);
                        item.Run();
                    }
                }
                else
                {
                    // Other operations run each item in list order and skip those whose permission
                    // is NOT_ALLOWED.
                    CheckinState.GetInstance().SetState(1);
                    for (int nIndex = 0; nIndex < m_selectionList.Count; ++nIndex)
                    {
                        ISelectionItem item = ((ISelectionItem)m_selectionList[nIndex]);
                        if (item.GetPermission() != CMItemStatus.NOT_ALLOWED)
                        {
                            item.Run();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The first exception stops the remaining items. Its message is shown under the
                // tool title only when it is not empty.
                problem_in_operation = true;
                string s = Message.Fmt("ide.tool_title");
                string detail = e.Message;
                if ((detail != null) && (detail.Length > 0)) MessageBox.Show(detail, s);
            }
		}
	}

}
