/*
 * Uncheckout lookup that adds shared-map handling. The constructor builds SharedMapStats only for
 * a shared map, and the base GetPermission then lowers ALLOWED to MAYBE_ALLOWED when scripts share
 * it.
 */
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Util;
using Message=Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Cm
{
	class LookupFileUncheckout : LookupUncheckout
	{
        public LookupFileUncheckout(DiskObj file, string sDatastore)
            : base(file, sDatastore)
        {
            if( SharedMapStats.IsSharedMap(file) )
                m_stats = new SharedMapStats(file, sDatastore);
        }
        
        public override string GetErrorString()
        {
            string sError = base.GetErrorString();
            
            if( SharedMapStats.IsSharedMap( m_file ) )                         
            {
                string sScriptNames = " ";
                if(m_stats != null)
                    sScriptNames = m_stats.GetSharedScripts();
                     
                // The base message is replaced only when stats exist and at least one script
                // shares the map; the new message lists those scripts.
                if(m_stats != null && m_stats.GetSharedScriptCount()>0 )
                    sError = Message.Fmt("wsw.lookup_uncheckout.map_shared",
                                         sScriptNames);        
            }
			return sError;
        }
	}
}
