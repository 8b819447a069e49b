using System.Runtime.InteropServices;

namespace Rational.Test.Ft.VisualStudio.Cm
{
	// Attributes that apply to checkin/checkout operations on items
	[ComVisible(false)]
	public class ItemAttributes
	{
		// keep the object checked out during checkin.
		public bool 	m_bKeepCheckedOut			= false;
		
		// keep the file during checkin.
		public bool		m_bKeepFiles				= false;
		
		// preserve the time during checkout.
		public bool		m_bPreserveTime				= true;
		
		// comment for the CM operation, if any.
		public string 	m_sComment					= "";

		// convert hijacked items to checkout
		public bool		m_bConvertHijackToCheckout	= false;

		/// <summary>
		/// Defaults: keep nothing checked out, keep no files, preserve time, empty comment, no
		/// hijack conversion.
		/// </summary>
		public ItemAttributes()
		{
		}
	}
}
