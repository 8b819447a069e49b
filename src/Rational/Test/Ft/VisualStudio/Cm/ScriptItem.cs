/*
 * Represents one script selected for a ClearCase operation, built from its ScriptDefinition. The
 * constructor turns each file in the script's transaction list into an initialized
 * ScriptItemDetail, filtering the list first for add-to-source-control and uncheckout. Run builds
 * a CMScriptTransaction over the filtered files. For checkin it first saves the script, object
 * map, dataset and each file named by GetVpNames through the client, merges and checks in a shared
 * map, and then checks in the rest; other operations go to RunInternal.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;

using Rational.Test.Ft.VisualStudio.Dialogs;
using Rational.Test.Ft.Application;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.VisualStudio.Cm
{	
	/// <summary>
	/// represents an item whose type is script
	/// </summary>
	class ScriptItem : BaseItem, ISelectionItem
	{	   		
		private ScriptDefinition				m_scriptdef;

		public ScriptItem(ScriptDefinition scriptDef,
			CMOperation eOperation,
			bool bConvertHijackToCheckout) : base(scriptDef.GetDatastore(), eOperation, bConvertHijackToCheckout)
		{			
			m_scriptdef = scriptDef;
			m_eType = CMItemType.SCRIPT;
			if (m_scriptdef == null)
				return;
			FileLinkedList list = new CMScriptTransaction(m_scriptdef).List();
			// Empty files are dropped from the list before they are added to source control.
			if (eOperation == CMOperation.ADDTOCM_OPERATION)
				list.FilterZeroSize();
			if (eOperation == CMOperation.UNCHECKOUT_OPERATION)
				list.Filter(4);
			IEnumerator fileListEnum = list.GetEnumerator();
			while(fileListEnum.MoveNext())
			{
				// Each remaining file becomes a detail that is initialized at once and kept in
				// m_detailList in list order.
				ItemDetail detail = new ScriptItemDetail(eOperation,m_sDatastoreLocation,(DiskObj)fileListEnum.Current,scriptDef?.GetScriptName());
				detail.Init();
				m_detailList.Add(detail);
			}				
		}

		/// <summary>
		/// Items are keyed by the full path of the script file.
		/// </summary>
		public override string MakeKey()
		{
			return m_scriptdef.GetScriptFile().FullName;
		}

		public override bool GetDoesHaveDetails()
		{
			return true;
		}

		public override string GetElementName()
		{
			return m_scriptdef.GetScriptName();
		}

		public override void Save()
		{
			string sScriptAbsPath = m_scriptdef.GetScriptFile().FullName;
			
			SaveInternal(sScriptAbsPath);
				
			string sDatastoreName = m_scriptdef.GetDatastore();
			// The map and dataset paths are the datastore joined to the names the definition
			// holds. The one-element array is reused for every SaveDisplays call that follows.
			string sObjectMapAbsPath = sDatastoreName + Path.DirectorySeparatorChar + m_scriptdef.GetMapName();
			string[] filename = {sObjectMapAbsPath};

			FtClientManager.GetClient(m_sDatastoreLocation, false).SaveDisplays(filename);			

			string sDatasetName = m_scriptdef.GetDatasetName();
			if (sDatasetName != null)
			{
				sDatasetName = m_scriptdef.GetDatastore() + Path.DirectorySeparatorChar + sDatasetName;
				filename[0] = sDatasetName;
				FtClientManager.GetClient(m_sDatastoreLocation, false).SaveDisplays(filename);
			}

			//
			// Save VPs
			//
			IEnumerator vpNames = m_scriptdef.GetVpNames();
			while(vpNames.MoveNext())
			{
				String sVpAbsPath = m_scriptdef.GetVpFileName((string)vpNames.Current);
				filename[0] = sVpAbsPath;
				FtClientManager.GetClient(m_sDatastoreLocation, false).SaveDisplays(filename);
			}
		}

		public override bool UsesSharedMap() 
		{ 
		    return !m_scriptdef.IsPrivateMap(); 
		}
		
		public override void Run()
		{
			UIFeedback uiFeedback = new UIFeedback();
			ShowCancelIfAppropriate(uiFeedback, m_eOperation);
			uiFeedback.SetItemCount(GetFilteredFileList().Count, 3);

			try
			{
				CMScriptTransaction transaction = new CMScriptTransaction(m_scriptdef, uiFeedback);
				transaction.SetFilteredList(GetFilteredFileList());
				if (m_eOperation == CMOperation.CHECKIN_OPERATION)
				{
					Save();
					//
					// We only need to checkin files in shared datastore. Everything else has been checked
					// in through normal process
					//
					if (!m_scriptdef.IsPrivateMap())
					{
						transaction.MergeSharedMap();
						transaction.CheckinSharedMap(m_attrib.m_sComment, m_attrib.m_bKeepCheckedOut);
					}
					Checkin(transaction);
				}
				else
					RunInternal(transaction);

				// The status refresh runs on a separate thread when the map or the dataset is
				// shared, so Run returns without waiting for it.
				if ((!m_scriptdef.IsPrivateMap()) || (!m_scriptdef.IsPrivateDataset()))
				{
					Thread thread = new Thread(new ThreadStart(AutomationThreadMethod));
					thread.Start();
				}
			}
			catch (ClearCaseException e)
			{
				// Callers see a RationalTestException carrying only the message of the ClearCase
				// error.
				throw new RationalTestException(e.Message);
			}
			finally
			{
				uiFeedback.Done();
			}
		}

		public static void AutomationThreadMethod()
		{
			Thread.Sleep(100);//This is to resolve the timing issue,the statuses before and after checkin is refreshed.
			Automation automation = new Automation();
			automation.SourceCodeControlRefreshStatus();
		}
		
		public override int GetFeedbackItemCount()
		{
			int result = 0;
			//If we are doing a checkin of a shared map, the progress bar is updated for the merge and
			//the checkin, and once more if the map stays checked out
			if (m_eOperation == CMOperation.CHECKIN_OPERATION)
			{
				// For a checkin in the shared-map merge phase the count is 2, or 3 when
				// m_bKeepCheckedOut is set. A checkin in any other phase counts 0, and other
				// operations use the base count.
				if (m_ePhase == CMPhase.MERGE_AND_CHECKIN_SHARED_MAP_PHASE)
				{
					if (m_attrib.m_bKeepCheckedOut)
						result = 3;
					else 
						result = 2;
				}
			}
			else
				result = base.GetFeedbackItemCount(); 
			return result;
		}
		
	}

}
