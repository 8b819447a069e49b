using System;

using System.Collections;

using System.IO;



using Rational.Test.Ft.Cm;

using Rational.Test.Ft.Script.Impl;

using Rational.Test.Ft.Services;

using Rational.Test.Ft.Util;



using Rational.Test.Ft.VisualStudio;

using Rational.Test.Ft.VisualStudio.Dialogs;
namespace Rational.Test.Ft.VisualStudio.Cm
{
	//
	// This class makes it easier to run CM operations on the Datastore.
	// This will take the Datastore path (not the file)
	internal class DatastoreItem : BaseItem, ISelectionItem
	{
		private string m_sProjectLocation;



		/// <summary>
		/// The datastore path passed to the base is derived from the project location, so both must
		/// refer to the same tree.
		/// </summary>
		public DatastoreItem(
            string                      sProjectLocation, 
		    CMOperation                 eOperation, 
		    bool                        bConvertHijackToCheckout) :
            
            base(DatastoreDefinition.GetDatastorePathForFile(new FileInfo(sProjectLocation)), eOperation, bConvertHijackToCheckout)
		{
			m_eType = CMItemType.DATASTORE;
            m_sProjectLocation = sProjectLocation;
			// Runs after m_sProjectLocation is set, because Create builds a transaction from it.
			Create(eOperation);
		}
        
        // this creates the detail list
		private void Create(CMOperation eOperation)
		{
			// this is true if we need to build a full list of files/folders.
			if (eOperation != CMOperation.UPDATE_OPERATION)
			{
				// get the full datastore
				CMDatastoreTransaction cmdtrans = new CMDatastoreTransaction(m_sDatastoreLocation, m_sProjectLocation);
				// The full file list is only built for operations other than update; an update
				// leaves the detail list empty.
				FileLinkedList filelist = cmdtrans.List();
				
				// if the operation requires cleaning the list, it will get done here.
				// This is basically checkin/checkout because a direct hit on a directory
				// cannot be cleanly done. so, we clean up the full list.
				if (eOperation != CMOperation.ADDTOCM_OPERATION)
				{
					// Checkin and checkout cannot act on a directory directly, so the list is
					// filtered before details are made; add-to-CM keeps the unfiltered list.
					filelist.Filter(9);
					filelist.Filter(8);
				}
				IEnumerator eFileList = filelist.GetEnumerator();
				
				// based on the list, we iterate through and add each file to the detail list
				while (eFileList.MoveNext())
				{
					// Each detail is initialised right away so its permission and apply flag are
					// ready before the dialog reads them.
					ItemDetail   item = new FileItemDetail(eOperation, m_sDatastoreLocation, (Rational.Test.Ft.Cm.DiskObj) eFileList.Current);
					item.Init();
					m_detailList.Add(item);
				}
			}			
		}
		
		/// <summary>
		/// Update builds no detail list, so there is nothing to show.
		/// </summary>
		public override bool GetDoesHaveDetails()
		{
			///////////////////////////////////////////////////////////////////
			// Since in an update, the list should have already been built, we return false
            if (m_eOperation == CMOperation.UPDATE_OPERATION)
			{
				return false;
			}
			return true;
		}

		public override string GetElementName()
		{
			return GetDatastore();
		}
		
		public override string GetErrorMessage()
		{
			
			String sError = base.GetErrorMessage();
			// For update the datastore itself must be inside a view; otherwise the "not in view"
			// message replaces the base message.
			if (m_eOperation == CMOperation.UPDATE_OPERATION)
			{
				if (!(Rational.Test.Ft.Cm.ClearCase.GetInstance().GetState(m_sDatastoreLocation)).IsInView())
				{
					return Message.Fmt("wsw.cm.datastoreitem.notinview");
				}
			}
			return sError;
		}

		public override CMItemStatus GetPermission()
		{
			CMItemStatus ips = base.GetPermission();
			// Mirrors GetErrorMessage: an update outside a view is refused whatever the base
			// permission says.
			if (m_eOperation == CMOperation.UPDATE_OPERATION)
			{
				if (!(Rational.Test.Ft.Cm.ClearCase.GetInstance().GetState(m_sDatastoreLocation)).IsInView())
				{
					return CMItemStatus.NOT_ALLOWED;
				}
			}
			return ips;
		}

		protected override void RunInternal(CMBaseTransaction cmd)
		{
			try
			{
				// The transaction only sees the filtered list, so items not applied are never
				// passed on.
				cmd.SetFilteredList(GetFilteredFileList());
				base.RunInternal(cmd);
			}
			catch (Rational.Test.Ft.Cm.ClearCaseException cce)
			{
				// convert to a RationalTestException.
				throw new RationalTestException(cce.Message);
			}
		}

		public void RegisterTypes()
		{
			new CMDatastoreTransaction(m_sDatastoreLocation, m_sProjectLocation).RegisterTypes();
		}

		public override void Run()
		{
			UIFeedback feedback = new UIFeedback();
			ShowCancelIfAppropriate(feedback, m_eOperation);
			// The item count is the per-item count multiplied by the number of filtered files, for
			// example 2 steps times 10 files gives 10 files and 20 ticks.
			feedback.SetItemCount(GetFeedbackItemCount()*GetFilteredFileList().Count, 3);
			try
			{
				CMDatastoreTransaction cmd = new CMDatastoreTransaction(m_sDatastoreLocation, m_sProjectLocation, feedback);
				RunInternal(cmd);
			}
			finally
			{
				// Done runs even when the transaction throws, so the progress display is always
				// closed.
				feedback.Done();
			}
		}
	}
}
