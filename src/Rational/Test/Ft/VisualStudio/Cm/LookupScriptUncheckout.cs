/*
 * Uncheckout lookup for scripts; it passes the file and datastore to LookupUncheckout and adds no
 * rules of its own.
 */
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Util;
using Message=Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Cm
{
    class LookupScriptUncheckout : LookupUncheckout
	{
        public LookupScriptUncheckout(DiskObj file, string sDatastore, string sScriptName)
			: base(file, sDatastore)
		{}
	}
}
