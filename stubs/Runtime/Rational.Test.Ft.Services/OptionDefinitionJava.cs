using System;
using System.Collections;

namespace Rational.Test.Ft.Services
{
	/// <summary>
	/// An option defined by the test engine's option tables.
	/// </summary>
	public class OptionDefinitionJava : MergedOption
	{
		public OptionDefinitionJava(string name, int type, string label, object defaultValue, ArrayList legalValues, int maximum)
			: base(name, type, label, defaultValue, legalValues, maximum)
		{
		}
	}
}
