/*
 * Decides, for one file, whether a reserved checkout may run and, if not, why. It works from the
 * ClearCase state the base class reads, a MastershipItem, and the DatastoreDefinition found for
 * the datastore location. ShouldApply picks items for the selection list. GetPermission grades the
 * command as ALLOWED, MAYBE_ALLOWED or NOT_ALLOWED. GetErrorString gives the message for the first
 * rule the file breaks.
 */
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Util;
using Message=Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Cm
{
    class LookupCheckoutReserved : LookupCMState
    {
        protected MastershipItem m_mastershipItem;
        // Datastores are required to check out
        string m_sDatastore = null;
        DatastoreDefinition m_datastoreDef = null;
        
        public LookupCheckoutReserved(DiskObj file, string sDatastoreLocation, MastershipItem mastershipItem)
            : base(file)
        {
            m_mastershipItem = mastershipItem;
            m_sDatastore = sDatastoreLocation;
            // The definition is looked up once here; every method below tests it for null before
            // calling into it and treats null as a missing datastore.
            m_datastoreDef = DatastoreDefinition.Get(m_sDatastore);
        }
        
        /// <summary>
        /// Applies only when every rule holds: master, present in the view, not reserved elsewhere,
        /// not yet checked out here, under CM, and a datastore that is under CM, latest and of the
        /// same major version. A file already checked out to this view is skipped here, although
        /// GetPermission still grades it ALLOWED.
        /// </summary>
        public override bool ShouldApply()
        {
            // we must be the master or we cannot check it out.
            if (!m_mastershipItem.IsMaster())
                return false;
                
            // the file needs to exist and to be in the view for us to check it out
            if (!m_file.Exists() || !m_state.IsInView())
                return false;
        
            // if the file is checked out reserved to another view, we cannot checkout reserved
            if ( m_state.IsCheckedOutOtherReserved() )
                return false;
        
            //if it's already checked out to this view there's no sense in checking it out.
            if ( m_state.IsCheckedOutSelf() )
                return false;
            
            // If the file is not under CM, it can't be checked out.
            if ( !m_state.IsUnderCM() )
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

            return true;
        }

        public override CMItemStatus GetPermission()
        {
            CMItemStatus  iRet = CMItemStatus.ALLOWED;

            // Blocking faults come first and give NOT_ALLOWED; a file that is not under CM or is
            // hijacked only lowers the grade to MAYBE_ALLOWED. For example, a hijacked file in the
            // view, with mastership and a current datastore, grades MAYBE_ALLOWED.
            if (!m_file.Exists() || 
                !m_state.IsInView() ||
                m_state.IsCheckedOutOtherReserved() ||
                !m_mastershipItem.IsMaster())
            {
                iRet = CMItemStatus.NOT_ALLOWED;
            }
            else if ( (m_datastoreDef == null) ||
                    !m_datastoreDef.IsUnderCM() ||
                    !m_datastoreDef.IsLatestVersion() || (m_datastoreDef.CompareMajorVersion() != 0) )
            {
                iRet = CMItemStatus.NOT_ALLOWED;
            }
            else if (!m_state.IsUnderCM() || m_state.IsHijacked())
                iRet = CMItemStatus.MAYBE_ALLOWED;
            
            return iRet;
        }
        
        public override string GetErrorString()
        {
            string sErrorString = "";
            
            // The first matching branch sets the message, so this order decides which fault is
            // reported. Mastership comes first, and once a request was made its pending text or
            // stored error replaces the generic message. A minor version mismatch is reported here
            // although neither ShouldApply nor GetPermission tests it.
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
                sErrorString =  Message.Fmt( "wsw.lookup_cor.noexist");
            else if (!m_state.IsInView())
                sErrorString =  Message.Fmt( "wsw.lookup_cor.notinview");
            else if ( m_datastoreDef == null )
                sErrorString = Message.Fmt( "wsw.lookup_cou.nodatastore");
            else if ( !m_datastoreDef.IsUnderCM() )
                sErrorString = Message.Fmt( "wsw.lookup_cou.datastorenocm" );           
            else if( (m_datastoreDef.CompareMajorVersion() != 0) )
                sErrorString = Message.Fmt( "wsw.lookup_cou.badmajorversion" );
            else if( (!m_datastoreDef.IsLatestVersion()) )
                sErrorString = Message.Fmt( "wsw.lookup_cou.notlatestversion");
            else if (m_state.IsCheckedOutOtherReserved())
            {
                // The view tags holding the reservation are joined for the message, so tags a and
                // b become a, b.
                string [] sOtherViews = 
                    Rational.Test.Ft.Cm.ClearCase.GetInstance().GetCheckedOutReservedViewTags( m_file.GetPath() );
                string sViewList = BuildListForOutput(sOtherViews);
                sErrorString = Message.Fmt("wsw.lookup_cor.checkedoutr", sViewList);
            }
            else if (m_datastoreDef.CompareMinorVersion() != 0)
                sErrorString = Message.Fmt( "wsw.lookup_cou.badminorversion" );
            else if (m_state.IsHijacked())
                sErrorString = Message.Fmt( "wsw.lookup_cor.hijack");
            else if (!m_state.IsUnderCM())
                sErrorString = Message.Fmt( "wsw.lookup_cor.notadded");
            else if ( m_state.IsCheckedOutSelf() )
                sErrorString = Message.Fmt( "wsw.lookup_cor.checkedouts");
            
            // Empty when no branch matched, as for a file that can be checked out reserved.
            return sErrorString;
        }
    }
}
