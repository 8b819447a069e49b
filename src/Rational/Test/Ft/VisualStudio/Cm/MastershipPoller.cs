/*
 * Single shared poller that watches items whose mastership request is pending. Poll starts a
 * thread running ThreadPoll, which checks every watched item, sleeps 250 ms and repeats until none
 * is pending. It then tells the selection item manager set through SetSelectionItemMgr that the
 * request is complete, and starts a new empty list.
 */
using System.Collections;
using System.Threading;

namespace Rational.Test.Ft.VisualStudio.Cm
{
    /// <summary>
    /// This class adheres to the singleton pattern.
    /// </summary>
    class MastershipPoller
    {
        private static MastershipPoller m_mastershipPoller = null;
        private SelectionItemMgr m_selectionItemMgr;
        private ArrayList m_list = new ArrayList();
        
        /// <summary>
        /// Constructor.
        /// </summary>
        protected MastershipPoller()
        {
        }

        public void SetSelectionItemMgr(SelectionItemMgr selectionItemMgr)
        {
            m_selectionItemMgr = selectionItemMgr;
        }
        
        public static MastershipPoller GetInstance()
        {
            if( m_mastershipPoller == null )
            {
                m_mastershipPoller = new MastershipPoller();
            }

            return m_mastershipPoller;
        }

        public void Watch ( MastershipItem item )
        {
            lock( this )
            {
                if( m_list != null )
                {
                    m_list.Add( item );
                }
            }
        }

        protected void ThreadPoll()
        {
            bool bDisabled = true; 
            
            if(m_list != null)
            {
                // bDisabled starts true, so the list is checked at least once. No item ends a pass
                // early, so each pending item's status is refreshed every round. With one item
                // granted on its second check, the loop runs two rounds, about 500 ms.
                while( bDisabled )
                {
                    bDisabled = false;
                    // Watch waits while the list is walked, so the walk sees no change.
                    lock( this )
                    {
                        IEnumerator myEnumerator = m_list.GetEnumerator();
                        while ( myEnumerator.MoveNext()  )
                        {
                            if( ( (MastershipItem) myEnumerator.Current).IsPending() )
                            {
                                bDisabled = true;
                            }
                        }
                    }
                    Thread.Sleep(250);
                    UpdateDialog(false);
                }
            }
            UpdateDialog(true);
            m_list = new ArrayList();
        }

        public static void WorkerThreadMethod()
        {
            GetInstance().ThreadPoll();
        }

        public void Poll()
        {
            Thread th = new Thread(new ThreadStart(WorkerThreadMethod));
            th.Start();
        } 
        
        /// <summary>
        /// Only a completed request reaches the selection item manager; the calls made during
        /// polling with false do nothing.
        /// </summary>
        public void UpdateDialog(bool bRequestComplete)
        {
            //If the request is complete, ungray the buttons. 
            if(bRequestComplete)
                m_selectionItemMgr.MastershipStateChanged(bRequestComplete);
        }    
        
    }
}
