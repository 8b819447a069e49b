using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Util;
using Message=Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Cm
{
    class LookupScriptCheckin : LookupCheckin
    {
        // This value holds the information about whether we
        // check for the file being in the datastore properly.  
        // We actually change the type if it's not in the datastore
        // properly.
        bool m_bCheckedType = false;
        // THis value holds the string of the error generated. 
        string m_sWrongTypeError = "";
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="file"></param>
        public LookupScriptCheckin(DiskObj file, string sDatastore, MastershipItem mastershipItem)
            : base(file, sDatastore, mastershipItem)
        {
        }
        
        /// <summary>
        /// This function checks the type of the file. 
        /// It only checks the type one time.
        /// RIGHT here it sets the type.
        /// </summary>
        /// <returns></returns>
        protected bool IsRightType()
        {
            // The finally block marks the type as checked even when ClearCase throws. The error is
            // then kept in m_sWrongTypeError, and later calls return false without trying again.
            try
            {
                if( !m_bCheckedType )
                {
                    int nType = FileManager.GetFileType(FileManager.GetFileSuffix(m_file.GetPath()));

                    if(nType == 4 || nType == 5)
                    {
                        ClearCase.GetInstance().SetTypeIfNecessary(m_file.GetPath(), "rftmap");
                    }
                    else if(nType == 6)
                    {
                        ClearCase.GetInstance().SetTypeIfNecessary(m_file.GetPath(), "rftvp");
                    }
                    else if(nType == 3)
                    {
                        ClearCase.GetInstance().SetTypeIfNecessary(m_file.GetPath(), "rftdef");
                    }
                    else if(FileManager.IsHelper(m_sDatastore, m_file.GetPath()))
                    {
                        ClearCase.GetInstance().SetTypeIfNecessary(m_file.GetPath(), "rftmap");
                    }
                }
            }
            catch(ClearCaseException e)
            {
                m_sWrongTypeError = e.Message;
                return false;
            }
            finally
            {
                m_bCheckedType = true;
            }
            return m_sWrongTypeError.Length == 0;
        }
        /// <summary>
        /// Gets the permission of the checkin.
        /// </summary>
        /// <returns></returns>
        public override CMItemStatus GetPermission()
        {
            // The type is checked, and possibly changed in ClearCase, only when the base check-in
            // would already be ALLOWED. GetPermission therefore has a side effect.
            CMItemStatus  iRet = base.GetPermission();
            if( iRet==CMItemStatus.ALLOWED )
            {
                if( !IsRightType() )
                    iRet = CMItemStatus.MAYBE_ALLOWED;
            }
            return iRet;
        }
        /// <summary>
        /// Gets the error string for the checkin.
        /// </summary>
        /// <returns></returns>
        public override string GetErrorString()
        {
            string sErrorString = base.GetErrorString();
            if( sErrorString.Length == 0 )
            {
                // The type error is shown only when no base message applies. It stays empty until
                // GetPermission has run IsRightType.
                sErrorString = m_sWrongTypeError;
            }
            return sErrorString;
        }
    }
}
