/*
 * Check-in lookup for plain files: it keeps every LookupCheckin rule and only overrides
 * IsSharedMapThatAffectsIcon to report false, whatever SharedMapStats says about the file.
 */
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Util;
using Message=Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Cm
{
    class LookupFileCheckin : LookupCheckin
    {
        public LookupFileCheckin(DiskObj file, string sDatastoreLocation, MastershipItem mastershipItem)
            : base(file, sDatastoreLocation, mastershipItem)
        {
        }
        protected override bool IsSharedMapThatAffectsIcon()
        {
            return false;
        }
    }
}
