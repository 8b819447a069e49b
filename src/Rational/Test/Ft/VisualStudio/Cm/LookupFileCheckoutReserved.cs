/*
 * Reserved-checkout lookup for plain files, identical to LookupCheckoutReserved except that
 * IsSharedMapThatAffectsIcon reports false for any file.
 */
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Cm;
namespace Rational.Test.Ft.VisualStudio.Cm
{
    class LookupFileCheckoutReserved : LookupCheckoutReserved
    {
        public LookupFileCheckoutReserved(DiskObj file, string sDatastoreLocation, MastershipItem item)
            : base(file, sDatastoreLocation, item)
        {}
        
        protected override bool IsSharedMapThatAffectsIcon()
        {
            return false;
        }
    }
}
