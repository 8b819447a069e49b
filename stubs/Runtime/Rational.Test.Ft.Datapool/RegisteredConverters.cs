using System;

namespace Rational.Test.Ft.Datapool
{
	public class RegisteredConverters
	{
		/// <summary>
		/// A copy of a cell's value that can be changed without changing the original.
		/// </summary>
		public static object Copy(object cellValue)
		{
			return cellValue is ICloneable ? ((ICloneable)cellValue).Clone() : cellValue;
		}
	}
}
