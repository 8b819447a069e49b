using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.VisualStudio.Cm
{
	/// <summary>
	/// This class supports the add to cm command processing. It looks up what can be done
	/// for a file.
	/// </summary>
	internal class LookupAddToCM : LookupCMState
	{
		protected MastershipItem	m_mastershipItem;
		protected bool				m_bIsLatestDirectory;
		protected ClearCaseState	m_dirState;

		// constructor
		public LookupAddToCM(DiskObj file, MastershipItem mastershipItem) : base(file)
		{
			m_mastershipItem	= mastershipItem;
			m_dirState			= ClearCase.GetInstance().GetState(m_file.GetDirectory());
			// Computed once at construction, so later changes to the directory are not seen.
			m_bIsLatestDirectory = IsLatestDirectory();
		}

		// if the file does exist, it is in the view, it is not under CM, AND we are the master.
		public override bool ShouldApply()
		{
			// Applies only when the file exists, is in a view, is not yet under CM, and this side
			// holds mastership.
			if (m_file.Exists() && !m_state.IsUnderCM() && (m_state.IsInView() && m_mastershipItem.IsMaster()))
			{
				return true;
			}
			return false;
		}
		
		////////////////////////////////////////////////
		private bool IsLatestDirectory()
		{
			if (m_dirState.IsUnderCM())
			{
				string sDirectory = m_file.GetDirectory();
				return ClearCase.GetInstance().IsLatest(sDirectory);
			}
			// A directory not under CM counts as latest.
			return true;
		}
		
		// if the file does NOT exist, it is NOT in the view
		//  the file is NOT under CM and nobody else has it checked out 
		//  then this command is not legal.
		public override CMItemStatus GetPermission()
		{
		    CMItemStatus ips = CMItemStatus.ALLOWED;
		    if (!m_file.Exists() ||
		    	(!m_state.IsInView()) ||
		    	(!m_mastershipItem.IsMaster()))
			{
				ips = CMItemStatus.NOT_ALLOWED;
			}
			// A directory that is not latest gives maybe-allowed, unless an earlier check gave
			// not-allowed.
			if (m_bIsLatestDirectory == false && ips != CMItemStatus.NOT_ALLOWED)
			{
				ips = CMItemStatus.MAYBE_ALLOWED;
			}
			return ips;
		}
		
		// error message.
		// if the file does not exist, we need to tell that to the user.
		// if the file is in the view, we say it is not, and this
		// case requires manual intervention (remove from the view, or create the file)
		// if the file is not under MASTERSHIP, then another person has the element
		// checked out (or it was deleted) and that is flagged here.
		public override string GetErrorString()
		{
			string 			sError = "";	
			
		    // Only the first failing check is reported, in the order: existence, view, mastership,
		    // latest directory.
		    if (!m_file.Exists())
			{
				sError = Message.Fmt("wsw.lookup_addnoexist");
			}
			else if (!m_state.IsInView())
			{
				sError = Message.Fmt("wsw.lookup_addtocm_not_in_view");
			}
			else if (!m_mastershipItem.IsMaster())
			{
				// Once mastership has been requested, its status text is shown instead of the
				// generic message.
				if (m_mastershipItem.WasRequestForMastershipMade())
				{
					sError = m_mastershipItem.GetMastershipStatusString();
				}
				else
				{
					sError = Message.Fmt("wsw.lookup_addtocm.master");
				}
			}
			else if (m_bIsLatestDirectory == false)
			{
				sError = Message.Fmt("wsw.lookup_addtocm.latest_version");
			}
			return sError;
		}
	}
}
