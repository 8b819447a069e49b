/*
 * Looks up checkin and checkout rules for a single file on disk. Each of the four file-specific
 * operations builds its own lookup object and copies the apply flag, permission and error string
 * from it. Every other operation falls back to the base ItemDetail lookup. The base Init calls
 * this after it has set m_mastershipItem.
 */
using Rational.Test.Ft.Cm;

namespace Rational.Test.Ft.VisualStudio.Cm
{
	/// <summary>
	/// This class provides the specifics for checkin/checkout of regular files.
	/// </summary>
	internal class FileItemDetail : ItemDetail
	{
		// constructor
		public FileItemDetail(CMOperation eOperation, string sDatastoreLocation, DiskObj file) 
		:
		   base(eOperation, sDatastoreLocation, file)
		{
		}

		// this handles the lookup side for file operations. This uses the special lookup
		// functions based on the item.
		override protected void LookupAttributes()
		{
			switch(m_eOperation)
			{
			    // The uncheckout lookup is the only case here built without the mastership item.
			    case CMOperation.UNCHECKOUT_OPERATION	:
			    {
					LookupFileUncheckout luc = new LookupFileUncheckout(m_file, m_sDatastoreLocation);
					m_bApply		= luc.ShouldApply();
					m_ePermission	= luc.GetPermission();
					m_sErrorString 	= luc.GetErrorString();
					break;
			    }
			    case CMOperation.CHECKOUT_UNRESERVED_OPERATION	:
			    {
					LookupFileCheckoutUnreserved luc = new LookupFileCheckoutUnreserved(m_file, m_sDatastoreLocation, m_mastershipItem);
					m_bApply		= luc.ShouldApply();
					m_ePermission	= luc.GetPermission();
					m_sErrorString 	= luc.GetErrorString();
					break;
				}
			    case CMOperation.CHECKOUT_RESERVED_OPERATION	:
			    {
					LookupFileCheckoutReserved luc = new LookupFileCheckoutReserved(m_file, m_sDatastoreLocation, m_mastershipItem);
					m_bApply		= luc.ShouldApply();
					m_ePermission	= luc.GetPermission();
					m_sErrorString 	= luc.GetErrorString();
					break;
				}
			    case CMOperation.CHECKIN_OPERATION :
			    {
					LookupFileCheckin luc = new LookupFileCheckin(m_file, m_sDatastoreLocation, m_mastershipItem);
					m_bApply		= luc.ShouldApply();
					m_ePermission	= luc.GetPermission();
					m_sErrorString 	= luc.GetErrorString();
					break;
				}
				// Update, add-to-CM, remove and unknown operations reach the base lookup, and only
				// those run its "~sak" check.
				default:
					base.LookupAttributes();
					break;
			}
		}
	}
}
