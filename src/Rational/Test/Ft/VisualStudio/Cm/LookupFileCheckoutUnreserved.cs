/*
 * Unreserved-checkout lookup for plain files: every rule comes from LookupCheckoutUnreserved, and
 * IsSharedMapThatAffectsIcon is overridden to report false for any file.
 */
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Cm;

namespace Rational.Test.Ft.VisualStudio.Cm
{
    class LookupFileCheckoutUnreserved : LookupCheckoutUnreserved
    {
        public LookupFileCheckoutUnreserved(DiskObj file, string sDatastoreLocation, MastershipItem mastershipItem)
            : base(file, sDatastoreLocation, mastershipItem)
        {}
        protected override bool IsSharedMapThatAffectsIcon()
        {
            return false;
        }
    }
}
