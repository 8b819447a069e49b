/*
 * Offers to check out a file when ClearCase reports it as in a view, under version control and not
 * checked out by the current user. In that case the user is asked, and a Yes builds and runs an
 * unreserved-checkout selection. The status refresh in Solution Explorer runs whatever the answer.
 * In any other state the file is treated as already usable and run returns true. The result is
 * also kept in bCheckedOut for IsCheckedOut.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Script.Impl;
using System.Runtime.InteropServices;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Cm
{
  /// <summary>
  /// Summary description for CheckoutOnDemandAction.
  /// </summary>
  [ComVisible(false)]
  public class CheckoutOnDemandAction
  {
    /// <summary>
    /// The file that this action checks out.
    /// </summary>
    private String m_sPath; 
    public CheckoutOnDemandAction(String sPath)
    {
      m_sPath = sPath;
    }
  //-----------------------------------------------------------------------------

    bool bCheckedOut = false;
    public bool run()
    {
      String sLabel = Message.Fmt("ide.tool_title");

      ClearCaseState state = ClearCase.GetInstance().GetState(m_sPath);
      PathUtil path_util = new PathUtil();
      // If they're logged into Clearcase and the file is in version control, but
      // is checked in, then they're eligible for checkout
      if (state.IsInView() == true
        && state.IsUnderCM() == true
        && state.IsCheckedOutSelf() == false)
      {
        // The datastore path is resolved from the original file path, before any datapool
        // substitution below.
        String storepath = DatastoreDefinition.GetDatastorePathForFile(new FileInfo(m_sPath));
        int nFileType = FileManager.GetFileType(FileManager.GetFileSuffix(m_sPath));
        String rel_path_name;

        // For a file of type 21 or 22 that is a private datapool, the owning script's path
        // replaces m_sPath. Both the prompt and the checkout then target that script, and the
        // change persists for later runs.
        if (nFileType == 21 || nFileType == 22)
        {
          bool b = FileManager.IsPrivateDatapool(m_sPath);
          if (b)
          {
            //then we should locate the script and pass it in
            m_sPath = path_util.GetScriptPathFromPrivateDatapoolLocation(m_sPath);
          }
        }

        rel_path_name = path_util.GetDatastoreRelativeFileName(storepath, m_sPath);
        DialogResult result = MessageBox.Show(Message.Fmt("wsw.checkoutondemand",rel_path_name), sLabel, MessageBoxButtons.YesNo);
        if (result == DialogResult.Yes)
        {
          SelectionItemMgr sw = new SelectionItemMgr();
          sw.Append(m_sPath);
          sw.BuildSelectionList(CMOperation.CHECKOUT_UNRESERVED_OPERATION, "");
          // If a problem in the selection cancels the operation, nothing runs and bCheckedOut
          // keeps its earlier value.
          if (!sw.DoesProblemCauseCancel())
          {
            sw.Run();

            if (sw.IsProblemInOperation() == false)
            {
              bCheckedOut = true;
            }
          }
        }

        // Runs whether the user answered Yes or No, so the Solution Explorer status reflects the
        // current state.
        Automation auto = new Automation();
        auto.SourceCodeControlRefreshStatus();
      }
      else
      {
        bCheckedOut = true;
      }
      return bCheckedOut;
    }

    public bool IsCheckedOut()
    {
      return bCheckedOut;
    }
  }
}
