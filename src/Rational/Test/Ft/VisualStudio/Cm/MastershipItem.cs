/*
 * Tracks, as one of four states (elsewhere, pending, denied, granted), whether IsMasterOfBranch
 * reports mastership of one file's branch. RequestMastership asks ClearCase for mastership and
 * queues the item with the MastershipPoller, whose thread calls IsPending until the refreshed
 * status is no longer pending. UpdateMastershipStatus only ever moves the state to granted.
 */
using System;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Util;
using Message=Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Cm
{
	/// <summary>
	/// Summary description for MastershipItem.
	/// </summary>
    public class MastershipItem
    {
        private DiskObj m_file;
        private int m_nMastershipState;
        private String m_sMastershipError; 
        
        private const int MASTERSHIP_ELSEWHERE = 0;
        private const int MASTERSHIP_PENDING = 1;
        private const int MASTERSHIP_DENIED = 2;
        private const int MASTERSHIP_GRANTED = 3;
        
        private static FtDebug m_debug = new FtDebug("cm");

        /// <summary>
        /// 
        /// </summary>
        /// <param name="file"></param>
        public MastershipItem( DiskObj file )
        {
            m_file = file;
            // The cached answer is used first; any state other than granted is then reset to
            // elsewhere, so a new item never starts pending or denied.
            UpdateMastershipStatus(true);

            // initialize anything that is in an unknown state (pending)
            // to ELSEWHERE
            if(m_nMastershipState != MASTERSHIP_GRANTED)
            {
                m_nMastershipState = MASTERSHIP_ELSEWHERE;
            }
        }
        
        public virtual void RequestMastership( SelectionItemMgr selectionItemMgr )
        {
            try
            {
               // Nothing happens while a request is pending or after mastership is granted. The
               // state becomes pending before Watch, so the poller sees the item as pending; Watch
               // only queues it, and polling starts when MastershipPoller.Poll is called. Any
               // exception leaves the state denied, with its message kept for
               // GetMastershipStatusString.
               if( ( m_nMastershipState != MASTERSHIP_GRANTED ) &&
                   ( m_nMastershipState != MASTERSHIP_PENDING ) )
                {
                        MastershipPoller mp = MastershipPoller.GetInstance();
                        mp.SetSelectionItemMgr(selectionItemMgr);
                        ClearCase.GetInstance().RequestMastership(m_file.GetPath());
                        m_nMastershipState = MASTERSHIP_PENDING;
                        mp.Watch(this);
                }
            }
            catch( Exception rte )
            {
                m_nMastershipState = MASTERSHIP_DENIED;
                m_sMastershipError = rte.Message;
            }
        }

        public virtual bool WasRequestForMastershipMade()
        {
            if( ( m_nMastershipState == MASTERSHIP_DENIED ) ||
               ( m_nMastershipState == MASTERSHIP_PENDING ) )
            {
                return true;
            }
            return false;
        }

        public virtual string GetMastershipStatusString()
        {
            // Returns null in the elsewhere and granted states, so callers ask
            // WasRequestForMastershipMade first.
            string sError = null;
            
            if( m_nMastershipState == MASTERSHIP_DENIED )
            {
                sError = m_sMastershipError;
            }
            else if( m_nMastershipState == MASTERSHIP_PENDING )
            {
                sError = Message.Fmt("wswplugin.cm.masteritem.pending");
            }
            
            return sError;
        }
        
        public virtual void UpdateMastershipStatus(bool bUseCache)
        {
            // if it's not ressing, check to see if we're the master now.
            ClearCase cc = ClearCase.GetInstance();
            // With bUseCache false, ClearCase is asked afresh. A positive answer is passed to
            // MastershipStatusChanged and sets granted; a negative one leaves the state unchanged.
            bool bAreWeTheMaster = cc.IsMasterOfBranch(m_file.GetPath(), bUseCache);
            if( bAreWeTheMaster )
            {
                cc.MastershipStatusChanged(m_file.GetPath(), bAreWeTheMaster);
                m_nMastershipState = MASTERSHIP_GRANTED;
            }        
        }

        public virtual bool IsPending()
        {
            lock( this )
            {
                // Each call refreshes the status without the cache, so a pending item turns
                // granted here once ClearCase reports mastership.
                UpdateMastershipStatus(false);
                if( m_nMastershipState == MASTERSHIP_PENDING )
                {
                    return true;
                }
            }
            return false;        
        }

        public virtual bool IsMaster()
        {
            lock( this )
            {
                if( m_nMastershipState == MASTERSHIP_GRANTED )
                {
                    return true;
                }
            }
            return false;        
        }
        
        public virtual bool ShouldDisplayRequestMastership()
        {
            if( ( m_nMastershipState == MASTERSHIP_ELSEWHERE) ||
                ( m_nMastershipState == MASTERSHIP_DENIED ) )
            {
                return true;
            }
            return false;
        }
    }
}
