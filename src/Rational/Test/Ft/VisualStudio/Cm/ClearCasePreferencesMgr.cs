/*
 * Holds the user's ClearCase choices for reserved checkout, keeping a file on undo checkout, and
 * keeping files checked out on checkin, and shows the preferences dialog that matches each source
 * control command. GetInstance hands out one shared instance, and its constructor loads the first
 * two choices from the preference store. Each dialog is seeded with the current values and writes
 * them back only when it is closed with OK. Only the options dialog saves them to the store.
 */
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.VisualStudio.Dialogs;

namespace Rational.Test.Ft.VisualStudio.Cm
{   
	/// <summary>
	/// this class records user's preference setting for clearcase related UI dialogs
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)] 
	public class ClearCasePreferencesMgr
	{
		private CheckoutPreferencesDialog m_checkoutDialog;
		private ClearCasePreferencesDialog m_clearCaseDialog;
		private CheckinPreferencesDialog m_checkinDialog;
		private UndoCheckoutPreferencesDialog m_undoCheckoutDialog;
		protected ClearCasePreferencesMgr()
		{
			Init();
			m_checkoutDialog = new CheckoutPreferencesDialog();
			m_undoCheckoutDialog = new UndoCheckoutPreferencesDialog();
			m_clearCaseDialog = new ClearCasePreferencesDialog();
			m_checkinDialog = new CheckinPreferencesDialog();
		}	   
  
		/// <summary>
		/// A command other than the four handled here changes no value. Changes made from the
		/// checkout, undo checkout and checkin dialogs last only until Init or Reset reloads the
		/// store.
		/// </summary>
		public void Show(CShpSCCCOMMAND eCommand)
		{
			if (eCommand == CShpSCCCOMMAND.SCC_COMMAND_CHECKOUT)
			{
				m_checkoutDialog.SetReserved(m_bCheckoutReserved);
				if (m_checkoutDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					m_bCheckoutReserved = m_checkoutDialog.GetReserved();
				}
			}
			if (eCommand == CShpSCCCOMMAND.SCC_COMMAND_UNCHECKOUT)
			{
				m_undoCheckoutDialog.SetCreateKeep(m_bKeepFile);
				if(m_undoCheckoutDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					m_bKeepFile = m_undoCheckoutDialog.GetCreateKeep();
				}
			}
			else if (eCommand == CShpSCCCOMMAND.SCC_COMMAND_OPTIONS)
			{
				m_clearCaseDialog.SetReserved(m_bCheckoutReserved);
				m_clearCaseDialog.SetCreateKeep(m_bKeepFile);
				if (m_clearCaseDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					m_bCheckoutReserved = m_clearCaseDialog.GetReserved();
					m_bKeepFile = m_clearCaseDialog.GetCreateKeep();
					Persist();
				}
			}
			else if (eCommand == CShpSCCCOMMAND.SCC_COMMAND_CHECKIN)
			{
				m_checkinDialog.SetKeepCheckedOut(m_bKeepCheckedOut);
				if (m_checkinDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					m_bKeepCheckedOut = m_checkinDialog.GetKeepCheckedOut();
				}
			}

		}
		/// <summary>
		/// store if the script also sets file reserved state when performing checkout operation
		/// </summary>
		private bool m_bCheckoutReserved;
		/// <summary>
		/// store if the script also creates a temporary file when performing undo checkout operation
		/// </summary>
		private bool m_bKeepFile;
		/// <summary>
		/// This value is never read from or written to the preference store, so it starts false and
		/// holds only what the checkin dialog or SetKeepCheckedOut sets during the session.
		/// </summary>
		private bool m_bKeepCheckedOut;

		public bool GetReserved()
		{
			return m_bCheckoutReserved;
		}

		public bool GetCreateKeep()
		{
			return m_bKeepFile;
		}

		public void SetKeepCheckedOut(bool bKeepCheckedOut)
		{
			m_bKeepCheckedOut = bKeepCheckedOut;
		}

		public bool GetKeepCheckedOut()
		{
			return m_bKeepCheckedOut;
		}
		
		public void Reset()
		{
			Init();
		}

		/// <summary>
		/// Overwrites the reserved and keep-file values with the stored ones, discarding any
		/// changes not yet persisted; the keep-checked-out value is left as it is.
		/// </summary>
		public void Init()
		{
			PreferenceStore store = PreferenceStore.GetPreferenceStore();
			m_bKeepFile = store.GetBoolean("CreateKeepFile");
			m_bCheckoutReserved = store.GetBoolean("CheckoutReserved");
		}

		public void Persist()
		{
			PreferenceStore store = PreferenceStore.GetPreferenceStore();
			store.SetValue("CreateKeepFile", m_bKeepFile);
			store.SetValue("CheckoutReserved", m_bCheckoutReserved);
		}
		
		private static ClearCasePreferencesMgr m_clearCasePreferencesMgr;
		
		/// <summary>
		/// The instance is created on the first call and returned on every later call.
		/// </summary>
		public static ClearCasePreferencesMgr GetInstance()
		{
			if (m_clearCasePreferencesMgr != null)
			{
				return m_clearCasePreferencesMgr;
			}
			else
			{
				return m_clearCasePreferencesMgr = new ClearCasePreferencesMgr();
			}
		}

	}
}
