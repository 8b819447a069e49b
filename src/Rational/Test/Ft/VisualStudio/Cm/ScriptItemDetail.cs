using System;
using Rational.Test.Ft.VisualStudio.Dialogs;
using Rational.Test.Ft.Cm;

namespace Rational.Test.Ft.VisualStudio.Cm
{
	/// <summary>
	/// represents a script item 
	/// </summary>
	class ScriptItemDetail : ItemDetail
	{
		public ScriptItemDetail(CMOperation eOperation,
			String sDatastoreLocation,
			DiskObj file,
			string sScriptName) : base(eOperation, sDatastoreLocation, file)
		{
			m_sScriptName = sScriptName;
		}

		/// <summary>
		/// Uncheckout and checkin use script-aware lookups; every other operation uses the base
		/// lookup.
		/// </summary>
		protected override void LookupAttributes()
		{
            switch (m_eOperation)
			{
			// The uncheckout case uses the script-aware uncheckout lookup.
			case CMOperation.UNCHECKOUT_OPERATION:
				LookupScriptUncheckout lookup = new LookupScriptUncheckout(new DiskObj(m_file), m_sDatastoreLocation, m_sScriptName);
				m_bApply = lookup.ShouldApply();
				m_ePermission = lookup.GetPermission();
				m_sErrorString = lookup.GetErrorString();
				break;

			case CMOperation.CHECKIN_OPERATION:
				LookupScriptCheckin lookupScript = new LookupScriptCheckin(new DiskObj(m_file), m_sDatastoreLocation, m_mastershipItem);
				m_bApply = lookupScript.ShouldApply();
				m_ePermission = lookupScript.GetPermission(); 
				m_sErrorString = lookupScript.GetErrorString();
				break;
				
			default: 
				base.LookupAttributes();
				break;
			}

		}
		
		private string m_sScriptName;
	}
}
