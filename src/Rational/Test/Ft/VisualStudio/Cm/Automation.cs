/*
 * Wraps the Visual Studio automation object to open a file in a text view, show or hide a tool
 * window found by its GUID, run the IDE's "File.RefreshStatus" command from Solution Explorer, and
 * close the active document. The constructor reads the DTE from CMDTEHolder once, so SetDTE must
 * have run on the holder before an instance is created. Most calls catch automation exceptions and
 * either ignore them or report false. The window lookups in ShowPendingCheckins and
 * IsPendingCheckinsVisible and the whole of CloseActive run outside any try block, so their
 * failures reach the caller.
 */
using System;
using System.Collections;
using EnvDTE;
using VSLangProj;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Util;
using System.Runtime.InteropServices;

namespace Rational.Test.Ft.VisualStudio.Cm
{
	/// <summary>
	/// Summary description for Automation.
	/// </summary>
    [ComVisible(false)]
    public class Automation
	{
        /// <summary>
        /// Captured once in the constructor and never refreshed, so a later SetDTE on the holder
        /// does not reach existing instances.
        /// </summary>
        private DTE m_dte;

        public Automation()
        {
            m_dte = CMDTEHolder.GetInstance().GetDTE();
        }
		
        //-----------------------------------------------------------------------------

		private bool IsFileSharedDatapool(string s)
        {
          // True only when the type code looked up from the path's suffix equals 21; any other
          // code gives false.
          if (FileManager.GetFileType(FileManager.GetFileSuffix(s)) == 21)
          {
              return true;
          }
          else
          {
              return false;
          }
        }
		
        //-----------------------------------------------------------------------------

        public void OpenItem(string s)
        {
            try
            {
                // Every exception is swallowed, so the caller cannot tell whether the file was
                // opened.
                m_dte.ItemOperations.OpenFile(s, Constants.vsViewKindTextView);
            }
            catch (System.Exception)
            {
            }
        }

        #region Pending checkin view
        //-----------------------------------------------------------------------------      

        // GUID of Pending Check-In Tool Window    
        private static string CheckinWindowGUID = "{53544C4D-5C18-11D3-AB71-0050040AE094}";

        public void ShowPendingCheckins(bool bShow)
        {
            // The window lookup sits outside the try, so a failed lookup propagates to the caller;
            // only the assignment to Visible is guarded.
            Window objWindow = m_dte.Windows.Item(CheckinWindowGUID);

            try
            {
                objWindow.Visible = bShow;
            }
            catch (System.Exception)
            {
            }

        }

        public bool IsPendingCheckinsVisible()
        {
            // No exception handling here, so a failed lookup or property read reaches the caller.
            Window objWindow = m_dte.Windows.Item(CheckinWindowGUID);
            return objWindow.Visible;
        }

        //-----------------------------------------------------------------------------
        #endregion

        #region Source Code Control integration
        //-----------------------------------------------------------------------------

        // RefreshStatus as available in the Source Code Control 
        // section of the solution explorer toolbar.

        // GUID of Solution Explorer Tool Window
        private static string rguidSolution = "{3AE79031-E1BC-11D0-8F78-00A0C9110057}";

        public bool SourceCodeControlRefreshStatus()
        {
            bool bOK = true;

            try
            {
                Window w = m_dte.Windows.Item(rguidSolution);
                // The window is activated and its first root node selected so that the refresh
                // command has a selection to act on; automation collections are 1-based, hence
                // Item(1).
                w.Activate();

                UIHierarchy h = (UIHierarchy)w.Object;
                h.UIHierarchyItems.Item(1).Select(vsUISelectionType.vsUISelectionTypeSelect);
                try
                {
                    // Both catches set false: this inner one covers the command itself, while the
                    // outer one covers the window lookup, the cast and the selection.
                    m_dte.ExecuteCommand("File.RefreshStatus", "");
                }
                catch (System.Exception)
                {
                    bOK = false;
                }
            }
            catch (System.Exception)
            {
                bOK = false;
            }

            return bOK;
        }
        #endregion

        //-----------------------------------------------------------------------------

        public void CloseActive(bool bSave)
        {
            Document document = m_dte.ActiveDocument;
            if (document != null)
            {
                if (bSave)
                {
                    document.Close(vsSaveChanges.vsSaveChangesYes);
                }
                else
                {
                    document.Close(vsSaveChanges.vsSaveChangesNo);
                }

            }
        }

        //-----------------------------------------------------------------------------

        private void GetSelectedItems(UIHierarchyItems items, ArrayList itemList)
        {
            // Depth-first walk: a selected node is appended before its children are visited, and
            // selected nodes at any depth are collected.
            foreach (UIHierarchyItem uiItem in items)
            {
                if (uiItem.IsSelected)
                {
                    itemList.Add(uiItem);
                }
                GetSelectedItems(uiItem.UIHierarchyItems, itemList);
            }
        }
        //-----------------------------------------------------------------------------

	}
}
