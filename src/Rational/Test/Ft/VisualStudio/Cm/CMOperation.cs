using EnvDTE;

using Rational.Test.Ft.Util;
using Rational.Test.Ft.VisualStudio.Dialogs;
using Rational.Test.Ft.VisualStudio.Options;

namespace Rational.Test.Ft.VisualStudio.Cm
{
    #region Enums and Classes
    /// <summary>
	/// Tag for the type of CM operation.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public enum CMOperation { UNCHECKOUT_OPERATION, CHECKIN_OPERATION, CHECKOUT_UNRESERVED_OPERATION, 
								/// <summary>
								/// Values follow declaration order from 0, so reordering changes
								/// the stored codes.
								/// </summary>
								CHECKOUT_RESERVED_OPERATION, UPDATE_OPERATION, ADDTOCM_OPERATION, REMOVE_OPERATION,
								RENAME_OPERATION };


	/// <summary>
	/// Tag for different phases of CM operation.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public enum CMPhase { MERGE_AND_CHECKIN_SHARED_MAP_PHASE = 1, MERGE_REMAINING_PHASE, CHECKIN_REMAINING_PHASE };


	/// <summary>
	/// Tag for the status of CM item.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public enum CMItemStatus { ALLOWED, MAYBE_ALLOWED, NOT_ALLOWED };


	/// <summary>
	/// Tag for type of item that a CM operation is applied to.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public enum CMItemType 
	{ 
		/// <summary>
		/// Numbering starts at 1; 0 is not a defined item type.
		/// </summary>
		SCRIPT = 1,		// Test script file
		FOLDER = 2,		// Test folder
		FILE   = 3,		// Other file
		DATASTORE = 4,  // Datastore
		/// <summary>
		/// Has no comment describing which items it covers.
		/// </summary>
		LIST = 5
	};


	#endregion Enums and Classes
}
