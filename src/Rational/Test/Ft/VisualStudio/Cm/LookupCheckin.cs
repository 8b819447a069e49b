using System;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Util;
using Message=Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Cm
{
    /// <summary>
    /// Decides whether a file may be checked in. ShouldApply picks the file for the check-in
    /// selection, GetPermission grades it, and GetErrorString explains a refusal.
    /// </summary>
    class LookupCheckin : LookupCMState
    {
        //MEMBERS
        protected MastershipItem m_mastershipItem;
        protected string m_sDatastore;
        // datastores are required to check in
        DatastoreDefinition m_datastoreDef = null;
                
        // CTORS
        public LookupCheckin(DiskObj file, 
            string sDatastoreLocation, 
            MastershipItem mastershipItem)
            : base(file)
        {
            m_mastershipItem = mastershipItem;
            m_sDatastore = sDatastoreLocation;
            // The definition is looked up once, here. It may be null, and every method below tests
            // for null before using it.
            m_datastoreDef = DatastoreDefinition.Get(m_sDatastore);
        }
        
        /// <summary>
        /// A file that is not under CM passes this test and can be selected for check-in. A file
        /// that is under CM must already be checked out to this view.
        /// </summary>
        public override bool ShouldApply()
        {
            // The file must exist and be in the view
            if (!m_file.Exists() || !m_state.IsInView())
                return false;
	    
            // if the file is under CM and NOT checked out to self it can't be checked in
            //If it's not under CM, it can be checked in
            //If it is checked out to self, it can be checked in
            if(  m_state.IsUnderCM() && !m_state.IsCheckedOutSelf() )
                return false;
            
            //if it's checkedout reserved to someone else, you can't check it in.
            if ( m_state.IsCheckedOutOtherReserved() )
                return false;
        
            // if we are not the master we cannot checkin either
            if ( !m_mastershipItem.IsMaster() )
                return false ;

            // Without a datastore definition, the version checks in GetPermission cannot run.
            if( m_datastoreDef == null )
                return false;
            
            return true;
        }
        
        /// <summary>
        ///  determines if we are using latest version
        ///  of source code in the helper class or in a
        ///  source code script generator map. 
        ///  Those are the only cases where this matters.
        /// </summary>
        /// <returns></returns>
        private bool IsLatestSource()
        {
            // Files of type 11 or 15 need a closer look, because their source can fall behind.
            // Every other type counts as latest.
            string sFilePath = m_file.GetPath();
            
            int nType = FileManager.GetFileType(
                FileManager.GetFileSuffix(sFilePath));
                
            if(nType!=11 &&
                 nType!= 15)
                return true;
                
            string sHelperDatastore = FileManager.GetFileDataStoreLocation(2);
            
            // this is a quick check to see if the file is in the helper datastore folder
            // or is a helper class
            if( sFilePath.IndexOf( sHelperDatastore ) != -1 &&
                sFilePath.IndexOf( FileManager.GetHelperClassNameSuffix() ) != -1) 
                return true;
            
             
            // This asks ClearCase directly, so each call can cost a round trip. GetPermission and
            // GetErrorString may each call it more than once.
            return Rational.Test.Ft.Cm.ClearCase.GetInstance().IsLatest(sFilePath);
        }
        
        public virtual bool IsWrongType()
        {
            return false;
        }        
        
        /// <summary>
        /// The order of the checks sets which status wins. NOT_ALLOWED cases come first, then
        /// MAYBE_ALLOWED cases, and ALLOWED is the fallback.
        /// </summary>
        public override CMItemStatus GetPermission()
        {
            int nType = FileManager.GetFileType(FileManager.GetFileSuffix(m_file.GetPath()));
            CMItemStatus  iRet = CMItemStatus.ALLOWED;
            
            // cannot checkin if not the master of the item
            if (!m_mastershipItem.IsMaster() && m_state.IsCheckedOutSelf())
                iRet = CMItemStatus.NOT_ALLOWED;
            else if(!m_state.IsInView() || !m_file.Exists())
                iRet = CMItemStatus.NOT_ALLOWED;
            else if ( m_state.IsCheckedOutOtherReserved() )
                iRet = CMItemStatus.NOT_ALLOWED;
            else if ( m_datastoreDef == null )
                iRet = CMItemStatus.NOT_ALLOWED;
            else if ( (m_datastoreDef.CompareMajorVersion() != 0) || 
                    !m_datastoreDef.IsLatestVersion())
            {
                // A datastore version mismatch still allows a check-in when the file is reserved
                // to this view. An unreserved checkout only gets MAYBE_ALLOWED.
                if(m_state.IsCheckedOutSelfReserved())
                    iRet = CMItemStatus.ALLOWED;
                else
                    iRet = CMItemStatus.MAYBE_ALLOWED;
            }
            else if (!IsLatestSource())
                iRet = CMItemStatus.MAYBE_ALLOWED;
            else if(m_file.Length()==0 && nType==6)
                iRet = CMItemStatus.MAYBE_ALLOWED;

            return iRet;
        }
     
        /// <summary>
        /// The checks here run in a different order from GetPermission. The message names the first
        /// matching cause, which is not always the cause GetPermission reacted to. An empty string
        /// means there is no complaint.
        /// </summary>
        public override string GetErrorString()
        { 
            string sErrorString = "";
            int nType = FileManager.GetFileType(FileManager.GetFileSuffix(m_file.GetPath()));

            if(!m_file.Exists())
                sErrorString = Message.Fmt( "wsw.lookup_checkin.noexist");
            else if ( m_datastoreDef == null )
                sErrorString = Message.Fmt("wsw.lookup_checkin.nodatastore");
            else if( (m_datastoreDef.CompareMajorVersion() != 0) && !IsLatestSource() )
                sErrorString = Message.Fmt( "wsw.lookup_checkin.badmajorversionm",m_file.GetPath());
            else if( (m_datastoreDef.CompareMajorVersion() != 0))
                sErrorString = Message.Fmt( "wsw.lookup_checkin.badmajorversion");
            else if( (!m_datastoreDef.IsLatestVersion() && !IsLatestSource()) )
                sErrorString = Message.Fmt( "wsw.lookup_checkin.bothnotlatest",m_file.GetPath());
            else if( (!m_datastoreDef.IsLatestVersion()))
                sErrorString = Message.Fmt( "wsw.lookup_checkin.notlatestversion");
            else if ( m_state.IsCheckedOutOtherReserved())
            {
                // BuildListForOutput reads element zero, so this array needs at least one view
                // tag.
                string [] sOtherViews = Rational.Test.Ft.Cm.ClearCase.GetInstance()
                                    .GetCheckedOutReservedViewTags( m_file.GetPath() );
                string sViewList = BuildListForOutput(sOtherViews);
                sErrorString = Message.Fmt("wsw.lookup_checkin.checkedoutreserved", sViewList);
            }
            else if (!m_mastershipItem.IsMaster() && m_state.IsCheckedOutSelf())
            {
                // Once a request has been made, its pending or denied status is shown instead of
                // the generic message asking for mastership.
                if (m_mastershipItem.WasRequestForMastershipMade())
                {
                    sErrorString = m_mastershipItem.GetMastershipStatusString();
                }
                else
                {
                    sErrorString = Message.Fmt("wsw.lookup_checkin.master");
                }
            }
            else if (!m_state.IsInView())
                sErrorString = Message.Fmt( "wsw.lookup_checkin.notinview" );
            else if (!m_state.IsUnderCM())
                sErrorString = Message.Fmt( "wsw.lookup_checkin.notadd" );
            else if (m_file.Length()==0 && nType ==6 )
                 sErrorString = Message.Fmt( "wsw.lookup_checkin.zerolength" );
            else if (!IsLatestSource())
                sErrorString = Message.Fmt( "wsw.lookup_checkin.notlatest");
            
            return sErrorString;
        }
    }
}
