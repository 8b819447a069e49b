using System;
using Rational.Test.Ft.Services;

namespace Rational.Test.Ft.Util
{
	/// <summary>
	/// The current values of options.
	/// </summary>
	public class OptionManager
	{
		public static bool GetBoolean(string name)
		{
			// Returns the default only; overrides are never read, unlike the real option manager.
			return (bool)MergedOptions.GetOption(name).GetDefaultValue();
		}

		public static string GetString(string name)
		{
			return MergedOptions.GetOption(name).GetDefaultValue().ToString();
		}
	}
}
