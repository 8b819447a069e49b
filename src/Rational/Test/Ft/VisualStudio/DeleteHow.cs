namespace Rational.Test.Ft.VisualStudio
{
	/// <summary>
	/// How an item is to be deleted.
	/// </summary>
	public enum DeleteHow
	{
		/// <summary>
		/// Numbering starts at 1, so 0 is not a valid value.
		/// </summary>
		DELETE_FROM_CM = 1,
		DELETE_FROM_FILE_SYSTEM = 2,
		DELETE_FROM_PROJECT = 3
	}
}
