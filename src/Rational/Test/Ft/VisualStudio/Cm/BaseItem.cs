/*
 * Base for one entry selected for a ClearCase operation. It holds the operation, the per-item
 * attributes (comment, keep-checked-out, keep-files, hijack conversion, preserve time), the
 * datastore name and folder, and a list of ItemDetail entries that this class reads but never
 * fills. Most queries fold over that list: the item's permission is the highest CMItemStatus found
 * among the details, while the hijack, mastership and problem checks stop at the first match.
 * RunInternal gives a transaction the filtered file list and then dispatches on the operation.
 * RefreshViewer and SelectDetailItemWithWorstProblem rely on the list view rows being in the same
 * order as the detail list.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;

using Rational.Test.Ft;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.VisualStudio.Dialogs;

using EnvDTE;
using VSLangProj;

using Rational.Test.Ft.Util;
using Rational.Test.Ft.Application;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Cm
{
    abstract class BaseItem : ISelectionItem
    {
        protected ItemAttributes m_attrib = new ItemAttributes();
        protected String m_sDatastoreLocation;
        protected String m_sDatastoreName;
        protected CMPhase m_ePhase;
        protected CMItemType m_eType;
        protected CMOperation m_eOperation;
        protected ArrayList m_detailList;

        protected ItemDetail m_selectedDetail;
        /// <summary>
        /// Splits sDatastoreLocation at its last directory separator. For a file such as
        /// C:\ws\proj\x.y, index is the position just after the final '\', the name becomes "x.y"
        /// and the location becomes "C:\ws\proj" (index - 1 drops the separator). For a folder such
        /// as C:\ws\proj, the location is kept whole and the name becomes "proj." plus the project
        /// suffix. A file path with no separator makes index - 1 equal -1, and Substring throws.
        /// </summary>
        public BaseItem(String sDatastoreLocation, CMOperation eOperation, bool bConvertHijackToCheckout)
        {
            m_detailList = new ArrayList();
            m_eOperation = eOperation;
            m_selectedDetail = null;
            // The keep flags are copied from the preferences when the item is built, so later
            // preference changes do not affect this item.
            m_attrib.m_bKeepCheckedOut =
                ClearCasePreferencesMgr.GetInstance().GetKeepCheckedOut();
            m_attrib.m_bKeepFiles =
                ClearCasePreferencesMgr.GetInstance().GetCreateKeep();
            m_attrib.m_bConvertHijackToCheckout = bConvertHijackToCheckout;
            m_attrib.m_sComment = "";
            int index = 0;
            m_sDatastoreName = null;

            if (sDatastoreLocation != null)
            {
                index = sDatastoreLocation.LastIndexOf(Path.DirectorySeparatorChar) + 1;
                if (new DiskObj(sDatastoreLocation).IsFile())
                {
                    m_sDatastoreName = sDatastoreLocation.Substring(index,
                        sDatastoreLocation.Length - index);
                    m_sDatastoreLocation = sDatastoreLocation.Substring(0, index - 1);
                }
                else
                {
                    m_sDatastoreLocation = sDatastoreLocation;
                    m_sDatastoreName = sDatastoreLocation.Substring(index) + "." +
                        FileManager.GetProjectSuffix();
                }
            }
        }

        /// <summary>
        /// Unlike the other constructor, this one leaves m_detailList and the datastore fields
        /// unassigned, so the methods that walk the list depend on m_detailList being set before
        /// they are called.
        /// </summary>
        public BaseItem(CMOperation eOperation, bool bConvertHijackToCheckout)
        {
            m_eOperation = eOperation;

            m_attrib.m_bKeepCheckedOut =
              ClearCasePreferencesMgr.GetInstance().GetKeepCheckedOut();
            m_attrib.m_bKeepFiles =
              ClearCasePreferencesMgr.GetInstance().GetCreateKeep();
            m_attrib.m_bConvertHijackToCheckout = bConvertHijackToCheckout;
            m_attrib.m_sComment = "";

        }

        //-----------------------------------------------------------------------------

        public void AddItemsToDetailViewer(ListView viewer)
        {
            // Appends rows without clearing the viewer first, and unlike AddToDetailViewer it does
            // not accept a null viewer.
            IEnumerator files = m_detailList.GetEnumerator();
            while (files.MoveNext())
            {
                ItemDetail detail = (ItemDetail)files.Current;
                detail.AddToViewer(viewer);
            }

        }

        //-----------------------------------------------------------------------------

        public virtual bool IsCheckoutOperation()
        {
            if (m_eOperation == CMOperation.CHECKOUT_UNRESERVED_OPERATION ||
                m_eOperation == CMOperation.CHECKOUT_RESERVED_OPERATION)
            {
                return true;
            }
            return false;
        }

        //-----------------------------------------------------------------------------

        public bool ShouldDisplayRequestMastership()
        {
            IEnumerator files = m_detailList.GetEnumerator();
            while (files.MoveNext())
            {
                ItemDetail detail = (ItemDetail)files.Current;

                // Returns as soon as any one detail asks for it; an empty list gives false.
                if (detail.ShouldDisplayRequestMastership())
                    return true;
            }
            return false;
        }

        //-----------------------------------------------------------------------------
        public void RequestMastership(SelectionItemMgr selectionItemMgr)
        {
            IEnumerator files = m_detailList.GetEnumerator();
            while (files.MoveNext())
            {
                ItemDetail detail = (ItemDetail)files.Current;
                // Each detail receives the request and decides for itself whether to act.
                detail.RequestMastership(selectionItemMgr);
            }

        }

        //-----------------------------------------------------------------------------

        public virtual bool GetDoesHaveDetails()
        {
            return true;
        }

        //-----------------------------------------------------------------------------

        public static CMItemType GetItemType(String sPath)
        {
            // Checked in this order: directory, then a project-suffix file, then a supported
            // language suffix, and anything else is FILE.
            if (new DiskObj(sPath).IsDirectory())
            {
                return CMItemType.FOLDER;
            }

            // The suffix is the text after the last '.'. For "C:\a\b.cs" that is "cs"; a path with
            // no dot gives index 0, and the whole path is compared as the suffix.
            int index = sPath.LastIndexOf('.') + 1;

            String t = sPath.Substring(index);
            String s_project = FileManager.GetProjectSuffix();

            if (t.Equals(s_project))
            {
                // A project-suffix file counts as a datastore only when a datastore path can be
                // resolved for it.
                if (DatastoreDefinition.GetDatastorePathForFile(new FileInfo(sPath)) != null) {
                    return CMItemType.DATASTORE;
                }
                
                return CMItemType.FILE;
            }
            try
            {
                if (FileManager.IsSupportedLanguageSuffix(t))
                {
                    // The language suffix is stripped so that the datastore-relative name matches
                    // a script name. The path counts as a SCRIPT only if ScriptDefinition.Load
                    // completes without throwing.
                    sPath = FileManager.StripFileSuffix(sPath);

                    String testname =
                      DatastoreDefinition.GetDatastoreRelativeName(new FileInfo(sPath));
                    ScriptDefinition.Load(DatastoreDefinition.GetDatastorePathForFile(new FileInfo(sPath)), testname);
                    return CMItemType.SCRIPT;
                }
                return CMItemType.FILE;
            }
            catch (System.Exception)
            {
                // Any failure while resolving or loading the script makes the path an ordinary
                // FILE, not an error.
                return CMItemType.FILE;
            }
        }

        //-----------------------------------------------------------------------------

        public virtual CMItemType GetItemType()
        {
            // Returns m_eType, which this class never assigns.
            return m_eType;
        }

        //-----------------------------------------------------------------------------

        public void SetComment(String sComment)
        {

            m_attrib.m_sComment = sComment;
            // A null comment is stored as a single space, not as the empty string the constructors
            // use.
            if (m_attrib.m_sComment == null)
            {
                m_attrib.m_sComment = " ";
            }
        }

        //-----------------------------------------------------------------------------

        public void ShowCancelIfAppropriate(
            Rational.Test.Ft.VisualStudio.Dialogs.UIFeedback feedback,
            CMOperation eOperation)
        {
            //don't show cancel button if the operation is to
            //remove a file from clearcase. This is because clearcase
            //tends to get very confused and sometimes deadlocks 
            //if we do this.
            if (eOperation != CMOperation.RENAME_OPERATION &&
                eOperation != CMOperation.REMOVE_OPERATION)
            {
                feedback.BeginTask("", 100, true);
            }
        }

        //-----------------------------------------------------------------------------

        public void RefreshViewer(ListView detailViewer, Label labelError)
        {

            if (detailViewer != null)
            {
                IEnumerator files = m_detailList.GetEnumerator();
                // The viewer is cleared before the details are re-added, so repeated refreshes do
                // not duplicate rows.
                RemoveFromViewer(detailViewer);
                while (files.MoveNext())
                {
                    ItemDetail detail = (ItemDetail)files.Current;
                    // Each detail recomputes its status for the current operation before it is
                    // drawn again.
                    detail.Refresh(m_eOperation);
                    detail.AddToViewer(detailViewer);
                }
                detailViewer.Refresh();

                // Called after all rows are added, so the worst detail's index refers to a row
                // that exists.
                SelectDetailItemWithWorstProblem(detailViewer, labelError);
            }
        }

        //-----------------------------------------------------------------------------

        public ItemDetail FindByName(string sFileName)
        {
            IEnumerator files = m_detailList.GetEnumerator();

            while (files.MoveNext())
            {
                ItemDetail detail = (ItemDetail)files.Current;
                String fileFromDetail = detail.GetFile().GetPath();

                // may also be a script or a plugin
                if (m_sDatastoreLocation == null)
                {
                    // String.CompareTo uses a culture-sensitive, case-sensitive comparison, and 0
                    // means equal.
                    if (sFileName.CompareTo(fileFromDetail) == 0) return detail;
                }
                else
                {
                    // Strips the datastore folder plus one separator character. With location
                    // C:\ws\proj and detail path C:\ws\proj\dir\f.txt, this compares "dir\f.txt".
                    // A detail path shorter than the location makes Substring throw.
                    fileFromDetail = fileFromDetail.Substring(m_sDatastoreLocation.Length + 1);
                    if (sFileName.CompareTo(fileFromDetail) == 0) return detail;
                }
            }
            return null;
        }

        //-----------------------------------------------------------------------------

        int GetIndexOfWorstProblem()
        {
            // Relies on CMItemStatus values being ordered from least to most serious. Because the
            // comparison is strict, the first detail with the highest status wins: for statuses
            // [ALLOWED, X, X] where X ranks above ALLOWED, the result is 1. If every detail is
            // ALLOWED, or the list is empty, the result is 0.
            CMItemStatus worstPermission = CMItemStatus.ALLOWED;
            IEnumerator files = m_detailList.GetEnumerator();
            int index = 0;
            int worstIndex = 0;

            while (files.MoveNext())
            {
                ItemDetail detail = (ItemDetail)files.Current;
                if (worstPermission < detail.GetPermission())
                {
                    worstIndex = index;
                    worstPermission = detail.GetPermission();
                }

                index++;
            }
            return worstIndex;
        }

        //-----------------------------------------------------------------------------

        public virtual String GetErrorMessage()
        {
            // Uses the same first-worst rule as GetIndexOfWorstProblem, so the message matches the
            // row that gets selected. It stays empty when every detail is ALLOWED.
            CMItemStatus worstPermission = CMItemStatus.ALLOWED;
            IEnumerator files = m_detailList.GetEnumerator();
            String message = "";

            while (files.MoveNext())
            {
                ItemDetail detail = (ItemDetail)files.Current;

                if (worstPermission < detail.GetPermission())
                {
                    message = detail.GetErrorMessage();
                    worstPermission = detail.GetPermission();
                }
            }
            return message;
        }

        //-----------------------------------------------------------------------------

        public bool IsHijacked()
        {
         IEnumerator files = m_detailList.GetEnumerator();
         while (files.MoveNext())
         {
             ItemDetail detail = (ItemDetail)files.Current;
             bool bHijacked = detail.IsHijacked();
             if (bHijacked == true) return true;
         }
         return false;
        }

        //-----------------------------------------------------------------------------

        public bool CanOperate()
        {
            IEnumerator files = m_detailList.GetEnumerator();
            while (files.MoveNext())
            {
                ItemDetail detail = (ItemDetail)files.Current;
                
                // Only NOT_ALLOWED blocks the operation; lesser statuses still pass, and an empty
                // list gives true.
                if (detail.GetPermission() == CMItemStatus.NOT_ALLOWED) return false;
            }
            return true;
        }

        //-----------------------------------------------------------------------------

        public virtual bool IsProblem()
        {
          IEnumerator files = m_detailList.GetEnumerator();
          while (files.MoveNext())
          {
            ItemDetail detail = (ItemDetail)files.Current;
              // Any status other than ALLOWED counts as a problem, not only NOT_ALLOWED.
              if (detail.GetPermission() != CMItemStatus.ALLOWED) return true;
          }
          return false;
        }

        //-----------------------------------------------------------------------------

        public String GetDatastore()
        {
            if (m_sDatastoreName == null)
            {
                // Shows a formatted placeholder when no datastore name was derived.
                return Message.Fmt("wsw.baseitem.na");
            }
            return m_sDatastoreName;
        }

        public virtual String GetElementName()
        {
            return Message.Fmt("wsw.baseitem.unknown");
        }

        //-----------------------------------------------------------------------------

        public virtual CMItemStatus GetPermission()
        {
            // Starts from ALLOWED, so an empty detail list reports ALLOWED.
            CMItemStatus worstPermission = CMItemStatus.ALLOWED;
            IEnumerator files = m_detailList.GetEnumerator();
            while (files.MoveNext())
            {
                ItemDetail detail = (ItemDetail)files.Current;
                if (worstPermission < detail.GetPermission())
                {
                    worstPermission = detail.GetPermission();
                }
            }

            return worstPermission;
        }

        //-----------------------------------------------------------------------------

        public int GetElementIconIndex()
        {
            // The icon index is the numeric value of the worst status, so the viewer's image list
            // must follow the enum's order.
            return (int)GetPermission();
        }
        //-----------------------------------------------------------------------------

        public static void RemoveFromViewer(ListView viewer)
        {
            viewer.Items.Clear();
        }

        //-----------------------------------------------------------------------------

        public void AddToScriptViewer(ListView viewer, ListViewItem item)
        {
            item.ImageIndex = GetElementIconIndex();

            item.SubItems.Add(GetElementName());
            item.SubItems.Add(GetDatastore());
            // Checked unless the worst status is NOT_ALLOWED, which matches the CanOperate rule.
            item.Checked = (GetPermission() == CMItemStatus.NOT_ALLOWED)
                ? false : true;
            viewer.Items.AddRange(new ListViewItem[] { item });
        }

        //-----------------------------------------------------------------------------

        public void AddToDetailViewer(ListView viewer)
        {
            IEnumerator files = m_detailList.GetEnumerator();

            // A null viewer is ignored here; the enumerator is still created but never advanced.
            if (viewer != null)
            {
                while (files.MoveNext())
                {
                    ItemDetail detail = (ItemDetail)files.Current;
                    detail.AddToViewer(viewer);
                }
            }
        }

        //-----------------------------------------------------------------------------

        public virtual void Run()
        {
        }
        //-----------------------------------------------------------------------------
        //This only affects files/directories under control
        public void FilteredAdd(FileLinkedList list)
        {
            // Each detail decides for itself whether its file is added to the list.
            foreach (ItemDetail detail in m_detailList) {
              detail.FilteredAdd(list);
            }
        } 
        //-----------------------------------------------------------------------------

        public virtual string MakeKey()
        {
            return "";
        }

        //-----------------------------------------------------------------------------

        virtual protected FileLinkedList GetFilteredFileList()
        {
          // Builds a new list on each call, so repeated runs never share entries.
          IEnumerator files = m_detailList.GetEnumerator();
          FileLinkedList fileList = new FileLinkedList();
          while (files.MoveNext())
          {
            ItemDetail detail = (ItemDetail)files.Current;
              detail.FilteredAdd(fileList);
          }
          return fileList;
        }

        //-----------------------------------------------------------------------------

        protected void SetPhase(CMPhase ePhase)
        {
            m_ePhase = ePhase;
        }

        //-----------------------------------------------------------------------------

        protected void Checkin(CMBaseTransaction cmd)
        {
            // The merge step runs first because the checkin state is read only after it. When that
            // state equals 2, the user must answer Yes before the checkin goes ahead, and No calls
            // StopCheckin instead.
            cmd.MergeIfNecessary();
            bool doIt = true;
            if (CheckinState.GetInstance().GetState() == 2)
            {
                doIt = (DialogResult.Yes == MessageBox.Show(
                  Message.Fmt("wsw.merge_question"),
                  Message.Fmt("ide.tool_title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question));
            }
            if (doIt)
            {
                cmd.CheckIn(m_attrib.m_sComment, m_attrib.m_bKeepCheckedOut);
            }
            else
            {
                cmd.StopCheckin();
            }

        }

        //-----------------------------------------------------------------------------

        public void SelectDetailItemWithWorstProblem(ListView detailViewer, Label labelError)
        {
            // Assumes the viewer rows are in the same order as m_detailList. An empty viewer makes
            // Items[index] throw, even for index 0.
            int index = GetIndexOfWorstProblem();
            detailViewer.Items[index].Selected = true;
            labelError.Text = GetErrorMessage();
        }

        //-----------------------------------------------------------------------------

        public void SetSelectedFile(ItemDetail detail)
        {
            m_selectedDetail = detail;
        }

        //-----------------------------------------------------------------------------

        public void SetPreserveTime(bool bPreserveTime)
        {
            m_attrib.m_bPreserveTime = bPreserveTime;
        }

        //-----------------------------------------------------------------------------

        public ItemAttributes GetAttributes()
        {
            return m_attrib;
        }

        //-----------------------------------------------------------------------------

        public virtual void Save()
        {
        }

        //-----------------------------------------------------------------------------

        public virtual bool UsesSharedMap()
        {
            return false;
        }

        //-----------------------------------------------------------------------------

        public void SetConvertHijackToCheckout(bool bConvertHijackToCheckout)
        {
            m_attrib.m_bConvertHijackToCheckout = bConvertHijackToCheckout;
        }

        //-----------------------------------------------------------------------------

        protected virtual void SaveInternal(string sPath)
        {
        }

        //-----------------------------------------------------------------------------

        protected virtual void RunInternal(CMBaseTransaction cmd)
        {
            try
            {
                // The filtered list is set before the dispatch, so whichever operation runs acts
                // on that set. An operation with no case below does nothing beyond setting the
                // list.
                cmd.SetFilteredList(GetFilteredFileList());
                switch (m_eOperation)
                {
                    case CMOperation.CHECKIN_OPERATION:
                        Checkin(cmd);
                        break;
                    case CMOperation.CHECKOUT_UNRESERVED_OPERATION:
                        cmd.CheckOut(m_attrib.m_sComment,
                          m_attrib.m_bConvertHijackToCheckout,
                          false,
                          m_attrib.m_bPreserveTime);
                        break;
                    case CMOperation.CHECKOUT_RESERVED_OPERATION:

                        // Same call as the unreserved case, except that the third argument is
                        // true.
                        cmd.CheckOut(m_attrib.m_sComment,
                          m_attrib.m_bConvertHijackToCheckout,
                          true,
                          m_attrib.m_bPreserveTime);

                        break;
                    case CMOperation.UPDATE_OPERATION:
                        cmd.Update();
                        break;

                    case CMOperation.ADDTOCM_OPERATION:

                        // Whether the new element is reserved comes from the preference, not from
                        // the operation.
                        ClearCasePreferencesMgr clearCasePrefs = ClearCasePreferencesMgr.GetInstance();
                        cmd.AddToClearCase(m_attrib.m_sComment,
                          m_attrib.m_bKeepCheckedOut,
                          clearCasePrefs.GetReserved());
                        break;

                    case CMOperation.UNCHECKOUT_OPERATION:
                        cmd.UncheckOut(m_attrib.m_bKeepFiles);

                        break;

                    case CMOperation.REMOVE_OPERATION:
                        // Removal always uses REMOVE_NOKEEP here.
                        cmd.Remove(CMBaseTransaction.REMOVE_NOKEEP);
                        break;
                }
            }
            catch (ClearCaseException e)
            {
                // Only ClearCaseException is converted, and only its message is kept. Other
                // exceptions propagate unchanged.
                throw new RationalTestException(e.Message);
            }
        }

        //-----------------------------------------------------------------------------

        public virtual int GetFeedbackItemCount()
        {
            // Gives 2 when the keep flag tied to the operation is set (keep-checked-out for
            // checkin and add, keep-files for uncheckout) and 1 in every other case. For example,
            // a checkin with m_bKeepCheckedOut true counts 2.
            int count = 1;
            switch (m_eOperation)
            {
                case CMOperation.CHECKIN_OPERATION:

                    if (m_attrib.m_bKeepCheckedOut)
                    {
                        count = 2;
                    }
                    else
                    {
                        count = 1;
                    }
                    break;
                case CMOperation.CHECKOUT_UNRESERVED_OPERATION:
                    count = 1;
                    break;
                case CMOperation.CHECKOUT_RESERVED_OPERATION:
                    count = 1;
                    break;
                case CMOperation.UPDATE_OPERATION:
                    count = 1;
                    break;

                case CMOperation.ADDTOCM_OPERATION:
                    if (m_attrib.m_bKeepCheckedOut)
                    {
                        count = 2;
                    }
                    else
                    {
                        count = 1;
                    }
                    break;

                case CMOperation.UNCHECKOUT_OPERATION:
                    if (m_attrib.m_bKeepFiles)
                    {
                        count = 2;
                    }
                    else
                    {
                        count = 1;
                    }

                    break;

                case CMOperation.REMOVE_OPERATION:
                    count = 1;
                    break;
                default:
                    count = 1;
                    break;
            }
            return count;
        }
    }
}
