using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;


using Rational.Test.Ft.VisualStudio;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Util;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Cm
{
	// this is the detail item for all the clearcase interface.
	// It encapsulates the rules for the lookup to see if the command is appropriate.
	[ComVisible(false)]
	public class ItemDetail
	{
		// the datastore name
		protected string 		m_sDatastoreLocation;

		// the disk object file.
		protected DiskObj		m_file;
		
		// permissions for the given command
		protected CMItemStatus	m_ePermission;

		// whether or not this command should run in the operation.
		// some commands will bypass the command, such as for files
		// when we are removing.
		protected bool			m_bApply;

		// operation to be performed on the detail.
		protected CMOperation	m_eOperation;

		// string that is displayed if an error occurs.
		protected string		m_sErrorString;
		
		// used for mastership items
		protected MastershipItem m_mastershipItem;
		
		// constructor
		public ItemDetail(	
			            CMOperation eOperation, 
			            string sDatastoreLocation, 
			            DiskObj file)
		{
			// Starts as not allowed and not applied until Init runs a lookup.
			m_ePermission			= CMItemStatus.NOT_ALLOWED;
			m_sDatastoreLocation	= sDatastoreLocation;
			m_bApply				= false;
			m_eOperation			= eOperation;
			m_file					= file;
		}

		// this returns the status/permission
		public CMItemStatus GetPermission()
		{
			return m_ePermission;
		}
		
		// this is used by the CMItem class to determine the icon index of the file
		public int GetFileIconIndex()
		{
			// The permission value doubles as the icon index, so the enum order must match the
			// image list.
			return (int) m_ePermission;
		}

		public DiskObj GetFile()
		{
			return m_file;
		}

		// this is the string associated with the error or additional info for this file if 
		// any
		public virtual string GetErrorMessage()
		{
			return m_sErrorString;
		}
		
		public virtual bool ShouldDisplayRequestMastership()
		{
			// Without a mastership item, no request is shown.
			if (m_mastershipItem != null && m_mastershipItem.ShouldDisplayRequestMastership())
			{
				return true;
			}
			return false;
		}

		public virtual void RequestMastership(SelectionItemMgr selectionItemMgr)
		{
			if (m_mastershipItem != null)
			{
				m_mastershipItem.RequestMastership(selectionItemMgr);
			}
		}

		////////////////////////////////////////////////////////
		// this makes a call to derived class specific code which lookups the permission,
		// status, and error string from a command. 
		public void Init()
		{
			// Add-to-CM walks up from the file to the first ancestor under CM and uses that
			// ancestor for mastership; a path of one character or less stops the walk.
			if (m_eOperation == CMOperation.ADDTOCM_OPERATION)
			{
				string		sPath		= m_file.GetPath();

				for (; (sPath != null) && (sPath.Length > 1) && (!ClearCase.GetInstance().GetState(sPath).IsUnderCM());
				       sPath = (new DiskObj(sPath).GetDirectory()))
				{
				}
				// If no ancestor is under CM, sPath ends as null or a one-character root and the
				// mastership item is built from it.
				m_mastershipItem = new MastershipItem(new DiskObj(sPath));

			}
			else 
			{
				m_mastershipItem = new MastershipItem(m_file);
			}
			// Must run after the mastership item is set, because the lookups read it.
			LookupAttributes();
		}

		bool IsMicrosoftTempFile()
		{
			string sTemp = "~sak";
			string sFile = m_file.GetPath();
			int iPos = sFile.LastIndexOf('\\');
			if (iPos != -1)
			{
				sFile = sFile.Substring(iPos + 1);
			}
			return sFile.StartsWith(sTemp);
		}

	    // this method must be overridden by the derived classes in order to function.
		// you make checks here to see if it can apply to the command or not, what the
		// status is (for files) or not found (for folders), and what the error message
		// is, if any.
		// all this information is then consolidated in the Checkin, Checkout, and Unreserved
		// checkout class.
		protected virtual void LookupAttributes()
		{
			//////////////////////////////////////////////////////////////////
			// temporary files created by source control are always allowed.
			if (IsMicrosoftTempFile())
			{
				// Temporary files skip every lookup and are always applied.
				m_ePermission = CMItemStatus.ALLOWED;
				m_bApply = true;
				m_sErrorString = "";
				return;
			}
			
		    switch(m_eOperation)
			{
			    case CMOperation.CHECKIN_OPERATION :
			    {
					// Checkin passes a new DiskObj built from the file rather than the shared
					// instance.
					LookupCheckin luc = new LookupCheckin(new DiskObj(m_file), m_sDatastoreLocation, m_mastershipItem);
					m_ePermission	= luc.GetPermission();
					m_bApply		= luc.ShouldApply();
					m_sErrorString 	= luc.GetErrorString();
					break;
				}
			    case CMOperation.CHECKOUT_UNRESERVED_OPERATION	:
			    {
					LookupCheckoutUnreserved luc = new LookupCheckoutUnreserved(m_file, m_sDatastoreLocation, m_mastershipItem);
					m_ePermission	= luc.GetPermission();
					m_bApply		= luc.ShouldApply();
					m_sErrorString 	= luc.GetErrorString();
					break;
				}

			    case CMOperation.CHECKOUT_RESERVED_OPERATION	:
			    {
					LookupCheckoutReserved luc = new LookupCheckoutReserved(m_file, m_sDatastoreLocation, m_mastershipItem);
					m_ePermission	= luc.GetPermission();
					m_bApply		= luc.ShouldApply();
					m_sErrorString 	= luc.GetErrorString();
					break;
				}

			    case CMOperation.UPDATE_OPERATION	:
			    {
					LookupUpdate luc = new LookupUpdate(m_file);
					m_ePermission	= luc.GetPermission();
					m_bApply		= luc.ShouldApply();
					m_sErrorString 	= luc.GetErrorString();
					break;
				}

			    case CMOperation.ADDTOCM_OPERATION	:
			    {
					// note, only files will determine our error message is we don't
					// want this added in all cases, otherwise add to cm will think it
					// is a false operation.
					LookupAddToCM luc = new LookupAddToCM(m_file, m_mastershipItem);
					m_bApply		= luc.ShouldApply();
					m_ePermission	= luc.GetPermission();
					m_sErrorString 	= luc.GetErrorString();
					break;
				}

			    case CMOperation.REMOVE_OPERATION	:
			    {
					// Remove is always allowed and applied without a lookup.
					m_ePermission	= CMItemStatus.ALLOWED;
					m_bApply		= true;
					m_sErrorString 	= "";
					break;
				}
			    default			:
			    {
					// default not allowed.
					m_ePermission	= CMItemStatus.NOT_ALLOWED;
					m_bApply		= false;
					m_sErrorString 	= "";
				    break;
				}
			}
		}


		// this answers the question whether or not an object is hijacked
		public bool IsHijacked()
		{
			// Counts as hijacked only when the item is also applied.
			if (ClearCase.GetInstance().GetState(m_file.GetPath()).IsHijacked())
			{
				if (m_bApply)
				{
					return true;
				}
			}
			return false;
		}
		
		// allows flexibility for adding to the filteredList
		public void  FilteredAdd(ArrayList filteredList)
		{
			// Only applied details reach the filtered list.
			if (this.m_bApply)
			{
				filteredList.Add(m_file);
			}
		}
		
        ///////////////////////////////////////////////////////////////////
		// this refreshes the data again. This is important because items that
		// are unchanged, but have the latelastDatetime field set, will be refreshed
		// with that new information by running this routine.
		public void Refresh(CMOperation eOperation)
		{
			// Changing the operation redoes the lookup, so permission and apply flag follow the
			// new operation.
			m_eOperation = eOperation;
			LookupAttributes();
		}
		
		///////////////////////////////////////////////////////////////////
		// this adds the item to the provided list viewer.
		public void AddToViewer(ListView viewer)
		{
			// Reads the path before the null check below, so m_file must not be null here.
			string sPath = m_file.GetPath();
			System.Windows.Forms.ListViewItem lvi;
			lvi = new System.Windows.Forms.ListViewItem();
		
			lvi.ImageIndex = GetFileIconIndex();
			if(m_file == null) 
			{
				sPath = Message.Fmt("wsw.baseitem.na");
			}
			if (m_sDatastoreLocation != null)
			{
				if (m_file != null)
				{
					//////////////////////////////////////////////////////////////////
					// ASSUMPTION: if m_sDatastoreLocation was actually the file that was checked in
					// not the directory, then the length of the datastore >= file location. 
					sPath = sPath.Substring(m_sDatastoreLocation.Length +1);
					lvi.SubItems.Add(sPath);
				}
				else
				{
					lvi.SubItems.Add(m_sDatastoreLocation);
				}
			}
			// The full path is always added as the last column.
			lvi.SubItems.Add(m_file.GetPath());
			viewer.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
																			  lvi});
		}
	}
}
