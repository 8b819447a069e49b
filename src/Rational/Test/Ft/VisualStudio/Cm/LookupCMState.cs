using System;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Util;
using Message=Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Cm
{
    /// <summary>
    /// This class is the base class that
    /// is used to lookup the state of an asset
    /// </summary>
    class LookupCMState
    {	
        // MEMBERS
        protected DiskObj m_file;
        protected ClearCaseState m_state;
        
        // CTORS        
        public LookupCMState(DiskObj file)
        {
            m_file = file;
            m_state = ClearCase.GetInstance().GetState(m_file.GetPath());
        }

        /// <summary>
        /// checks if a file is shared map - and if so
        /// checks if this has any special ability to affect
        /// the checkin checkout status
        ///
        /// this is a different check than IsSharedMap since
        /// we are assuming that all scripts are shared.
        /// </summary>
        /// <returns></returns>
        protected virtual bool IsSharedMapThatAffectsIcon( )
        {
            return IsSharedMap(  );
        }
        
        // METHODS
        /// <summary>
        ///      this method is meant to be overridden
        ///      and it gets the status of the file for each command.
        /// </summary>
        /// <returns></returns>
        public virtual CMItemStatus GetPermission()
        {
            return CMItemStatus.MAYBE_ALLOWED;
        }
        
        /// <summary>
        /// sViews must hold at least one element, or sViews[0] throws. For example, ["a","b","c"]
        /// gives "a, b, c".
        /// </summary>
        public string BuildListForOutput(String [] sViews)
        {
            String sStr = sViews[0];
            
            for( int i =1; i < sViews.Length; i ++ )
                sStr += ", " + sViews[i];
            
            return sStr;
        }
        
        protected bool IsSharedMap()
        {
            return SharedMapStats.IsSharedMap( m_file );
        }

        /// <summary>
        ///     this method is used at the time that the items
        ///     are put into the selection list for processing to determine
        ///     whether or not the item should be selected if that particular command
        ///     is selected.
        ///
        ///     Each item is given a change. 
        /// </summary>
        /// <returns>returns true if it should be applied</returns>
        public virtual bool ShouldApply()
        {
            // The base type never selects an item. Subclasses opt in.
            return false;
        }
        
        public virtual string GetErrorString()
        {
            return "";
        }
    }
}
