using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Util;
using Message=Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Cm
{
    class LookupUpdate : LookupCMState
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="file"></param>
        public LookupUpdate(DiskObj file)
            : base(file)
        {
        }
        
        /// <summary>
        /// Only files under CM, in the view and not checked out to self are selected. GetPermission
        /// always allows an update.
        /// </summary>
        public override bool ShouldApply()
        {
            // if it's not in view, you cannot update it
            //if it's checked out to self, you cannot update it
            if (!m_state.IsInView() || m_state.IsCheckedOutSelf() || !m_state.IsUnderCM())
                return false;

            return true;
        }
        
        public override CMItemStatus GetPermission()
        {
            return CMItemStatus.ALLOWED;
        }
        
        public override string GetErrorString()
        {
            return "";
        }
    }
}
