/*
 * Grades an unreserved checkout of one file from the base class's ClearCase state, a
 * MastershipItem and the datastore definition, with looser rules than the reserved lookup.
 * ShouldApply asks neither for mastership nor for the absence of another view's reservation, and
 * GetPermission only lowers those cases to MAYBE_ALLOWED. GetErrorString reports the first broken
 * rule in a fixed order.
 */
using System;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Util;
using Message=Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Cm
{
    class LookupCheckoutUnreserved : LookupCMState
    {
        internal MastershipItem m_mastershipItem;
        // Datastores are required to check out
        string m_sDatastore = null;
        DatastoreDefinition m_datastoreDef = null;    
        internal String m_sRequestMastershipError = "";
        
        internal LookupCheckoutUnreserved(DiskObj file, string sDatastoreLocation, MastershipItem mastershipItem)
            : base(file)
        {
            m_mastershipItem = mastershipItem;
            m_sDatastore = sDatastoreLocation;
            // Looked up once; each method checks it for null before use and treats null as no
            // datastore.
            m_datastoreDef = DatastoreDefinition.Get(m_sDatastore);
        }

        /// <summary>
        /// A missing file, a view or datastore problem, a file already checked out to this view, or
        /// one not under CM keeps the item out of the selection; mastership is not tested here.
        /// </summary>
        public override bool ShouldApply()
        {
            // the file must exist and be in the view
            if (!m_file.Exists() || !m_state.IsInView())
                return false;
                
            if(m_datastoreDef == null)
                return false;
                
            if(!m_datastoreDef.IsUnderCM())
                return false;
            
            if( (!m_datastoreDef.IsLatestVersion()) )
                return false;
            
            // The file should be the same major version as the datastore
            if( (m_datastoreDef.CompareMajorVersion() != 0) )
                return false;

            // if it's already checked out to this view there's no sense in checking it out.
            if ( m_state.IsCheckedOutSelf() )
                return false;
            
            // If the file is not under CM, it can't be checked out.
            if ( !m_state.IsUnderCM() )
                return false;
                   
            return true;
        }

        public override CMItemStatus GetPermission()
        {
            CMItemStatus  iRet;
            
            // Only view and datastore faults give NOT_ALLOWED. A missing file, a file not under
            // CM, missing mastership, another view's reservation or a hijack each give
            // MAYBE_ALLOWED; for example, a file reserved in another view but otherwise valid
            // grades MAYBE_ALLOWED. Being checked out to this view is not tested, so such a file
            // grades ALLOWED.
            if (!m_state.IsInView())
                iRet =  CMItemStatus.NOT_ALLOWED;
            else if ( (m_datastoreDef == null) ||
                    !m_datastoreDef.IsUnderCM() ||
                    !m_datastoreDef.IsLatestVersion() || (m_datastoreDef.CompareMajorVersion() != 0) )
            {
                iRet = CMItemStatus.NOT_ALLOWED;
            }
            else if (!m_file.Exists() ||  !m_state.IsUnderCM() || !m_mastershipItem.IsMaster())
            {
                iRet = CMItemStatus.MAYBE_ALLOWED;                
            }
            else if (m_state.IsCheckedOutOtherReserved() || m_state.IsHijacked())
            {
                iRet = CMItemStatus.MAYBE_ALLOWED;
            }
            else
            {
                iRet = CMItemStatus.ALLOWED;
            }
            return iRet;
        }
        
        public override string GetErrorString()
        {
            string sErrorString = "";
            
            // First match wins, and mastership comes first, using the request's status text once a
            // request was made. Unlike the reserved lookup, a reservation by another view is
            // checked last, after hijack and CM state, and no message covers a file already
            // checked out here.
            if (!m_mastershipItem.IsMaster())
            {
                if(m_mastershipItem.WasRequestForMastershipMade())
                {
                    sErrorString = m_mastershipItem.GetMastershipStatusString();
                }
                else
                {
                    sErrorString = Message.Fmt("wsw.lookup_cou_master");
                }
            }
            else if (!m_file.Exists())
                sErrorString =  Message.Fmt( "wsw.lookup_cou.noexist");
            else if (!m_state.IsInView())
                sErrorString =  Message.Fmt( "wsw.lookup_cou.notinview");
            else if ( m_datastoreDef == null )
                sErrorString = Message.Fmt( "wsw.lookup_cou.nodatastore");
            else if ( !m_datastoreDef.IsUnderCM() )
                sErrorString = Message.Fmt( "wsw.lookup_cou.datastorenocm" );           
            else if( (m_datastoreDef.CompareMajorVersion() != 0) )
                sErrorString = Message.Fmt( "wsw.lookup_cou.badmajorversion" );
            else if( (!m_datastoreDef.IsLatestVersion()) )
                sErrorString = Message.Fmt( "wsw.lookup_cou.notlatestversion");
            else if (m_datastoreDef.CompareMinorVersion() != 0)
                sErrorString = Message.Fmt( "wsw.lookup_cou.badminorversion" );
            else if (m_state.IsHijacked())
                sErrorString = Message.Fmt( "wsw.lookup_cou.hijack");
            else if (!m_state.IsUnderCM())
                sErrorString = Message.Fmt( "wsw.lookup_cou.notadded");
            else if (m_state.IsCheckedOutOtherReserved())
            {
                // Lists the views holding the reservation, joined with commas by
                // BuildListForOutput.
                string [] sOtherViews = 
                    Rational.Test.Ft.Cm.ClearCase.GetInstance().GetCheckedOutReservedViewTags( m_file.GetPath() );
                string sViewList = BuildListForOutput(sOtherViews);
                sErrorString = Message.Fmt("wsw.lookup_cou.checkedoutr", sViewList);
            }
            
            return sErrorString;
        }
    }
}
