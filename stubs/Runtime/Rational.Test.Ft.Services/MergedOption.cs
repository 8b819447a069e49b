using System;
using System.Collections;

namespace Rational.Test.Ft.Services
{
	/// <summary>
	/// One option: its definition and its value, which is the user's override where there is
	/// one and the definition's default otherwise. The option tables call the current value
	/// the option's default value.
	/// </summary>
	public class MergedOption
	{
		public const int BOOLEAN = 1;
		public const int INTEGER = 2;
		public const int STRING = 3;
		public const int CHOICE = 4;

		private readonly string name;
		private readonly int type;
		private readonly string label;
		private readonly object defaultValue;
		private readonly ArrayList legalValues;
		private readonly int maximum;

		public MergedOption(string name, int type, string label, object defaultValue, ArrayList legalValues, int maximum)
		{
			this.name = name;
			this.type = type;
			this.label = label;
			this.defaultValue = defaultValue;
			this.legalValues = legalValues;
			this.maximum = maximum;
		}

		public string GetName() { return name; }
		public int GetOptionType() { return type; }
		public string GetLabel() { return label; }
		public object GetDefault() { return defaultValue; }

		/// <summary>
		/// The values that a choice may take; null for other options.
		/// </summary>
		public ArrayList GetLegalValues() { return legalValues; }

		public object GetDefaultValue()
		{
			object value = MergedOptions.GetOverride(name);
			return value == null ? defaultValue : Parse(value.ToString());
		}

		public bool IsDefaultValueOverridden()
		{
			return MergedOptions.GetOverride(name) != null;
		}

		public void OverrideDefaultValue(object value)
		{
			Validate(value.ToString());
			MergedOptions.SetOverride(name, Parse(value.ToString()));
		}

		public void RestoreDefaultValue()
		{
			MergedOptions.SetOverride(name, null);
		}

		/// <summary>
		/// Throws with a message for the user when the text is not a value of this option.
		/// </summary>
		public void Validate(string value)
		{
			Parse(value);
		}

		private object Parse(string value)
		{
			switch (type)
			{
				case BOOLEAN:
					if (String.Compare(value, "true", true) == 0) return true;
					if (String.Compare(value, "false", true) == 0) return false;
					throw new ArgumentException(label + ": the value must be true or false.");
				case INTEGER:
					int number;
					if (!Int32.TryParse(value, out number) || number < 0 || number > maximum)
						throw new ArgumentException(label + ": the value must be a whole number from 0 to " + maximum + ".");
					return number;
				case CHOICE:
					if (!legalValues.Contains(value))
						throw new ArgumentException(label + ": the value must be one of " + String.Join(", ", (string[])legalValues.ToArray(typeof(string))) + ".");
					return value;
				default:
					return value;
			}
		}
	}
}
