using System;

namespace Rational.Test.Ft.Services
{
	/// <summary>
	/// The values of options by name, as the option tables hold them.
	/// </summary>
	public class OptionDefaults
	{
		public static object Get(string name)
		{
			return MergedOptions.GetOption(name).GetDefaultValue();
		}

		public static void Set(string name, object value)
		{
			MergedOptions.GetOption(name).OverrideDefaultValue(value);
		}

		public static void Store()
		{
			MergedOptions.Store();
		}
	}
}
