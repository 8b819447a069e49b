using System;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Util;
using Message=Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Cm
{
    class LookupUncheckout : LookupCMState
    {	
		//MEMBERS
        protected SharedMapStats m_stats = null;
    
        public LookupUncheckout(DiskObj file, string sDatastore)
            : base(file)
        {		
        }
        /// <summary>
        ///     returns true if the file should be unchecked out;
		///     false if it should not be. For a script, this is true.
		///     For a vp, for example, it's false. 
        /// </summary>
        /// <returns></returns>
        public virtual bool ShouldFileBeUncheckedOut()
        {
            return true;
        }
        
        /// <summary>
        /// An uncontrolled type 6 file is selected when the script derived from its path is checked
        /// out to self.
        /// </summary>
        public override bool ShouldApply()
        {
            if( m_state.IsInView() )
            {
                if( !ShouldFileBeUncheckedOut() )
                    return false;
                    
                if( m_state.IsCheckedOutSelf() )
                    return true;
                
                if( !m_state.IsUnderCM() && IsVPInScriptThatIsCheckedOut() )
                    return true;
            }

            return false;
        }
        
        /// <summary>
        ///     this method is meant to be overridden
        ///     and it gets the status of the file for each command.
        /// </summary>
        /// <returns></returns>
        public override CMItemStatus GetPermission()
        {
            CMItemStatus  iRet = CMItemStatus.ALLOWED;
                
            // 2. If it's not in the view, you cannot perform
            // checkin, uncheckout, update, or checkout
            if ( !m_state.IsInView() )
                iRet = CMItemStatus.NOT_ALLOWED;
            //if it's not checked out to self, or not a shared map
            // or not under CM, you can't uncheckout
            else if ( !m_file.Exists() || (!m_state.IsCheckedOutSelf() && !IsSharedMap()) )
                iRet = CMItemStatus.MAYBE_ALLOWED;
                
            // This runs after the checks above. It lowers ALLOWED, never NOT_ALLOWED, to MAYBE_ALLOWED.
            if( iRet != CMItemStatus.NOT_ALLOWED &&
                SharedMapStats.IsSharedMap( m_file ) &&
				m_stats!=null		&&
				m_stats.GetSharedScriptCount()>0)
            {
                iRet = CMItemStatus.MAYBE_ALLOWED;
            }
            return iRet;
        }

        private bool IsVPInScriptThatIsCheckedOut()
        {
            string sFilePath = m_file.GetPath();
            string sSuffix = FileManager.GetFileSuffix(m_file.GetPath());
            
            // if the file is a vp file.
            if(FileManager.GetFileType(sSuffix) == 6)
            {
                int nIndex = 0;
                // This strips the last three dot suffixes. For example, "a.b.c.d" becomes "a", and
                // the script suffix is then added to give "a.<suffix>". A path with fewer than
                // three dots returns false.
                for(int i = 0; i<3; i++)
                {
                        nIndex = sFilePath.LastIndexOf(".");
                        if( nIndex == -1)
                            return false;
                        sFilePath = sFilePath.Substring( 0, nIndex );
                }
                
                // Add on the script suffix.
                sSuffix = FileManager.GetFileSuffix(3);
                
                String sScriptFile = sFilePath + "." + sSuffix;
                
                // Check to see if it's checked out to the script.
                ClearCaseState scriptState = Rational.Test.Ft.Cm.ClearCase.GetInstance().GetState( sScriptFile );
                
                if(scriptState.IsCheckedOutSelf())
                    return true;
            } // This is a VP file.

            return false;
        }
        
        public override string GetErrorString()
        {
            string sErrorString = "";
			
            if (!m_state.IsInView())
                sErrorString = Message.Fmt("wsw.lookup_uncheckout.notinview");
            else if ( m_state.IsHijacked())
                sErrorString = Message.Fmt("wsw.lookup_uncheckout.hijack");
            else if ( !m_state.IsUnderCM() )
            {
                if( IsVPInScriptThatIsCheckedOut() )
                {
                    sErrorString = Message.Fmt("wsw.lookup_uncheckout.notaddedvp");
                }
                else
                {
                    sErrorString = Message.Fmt( "wsw.lookup_uncheckout.notadded" );
                }
            }
            else if (!m_state.IsCheckedOutSelf())
                sErrorString = Message.Fmt("wsw.lookup_uncheckout.notcheckedout");
            else if (!m_file.Exists())
                sErrorString = Message.Fmt("wsw.lookup_uncheckout.noexist");
			
			return sErrorString;
        }
    }
}
