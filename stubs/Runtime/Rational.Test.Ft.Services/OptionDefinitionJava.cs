using System;

namespace Rational.Test.Ft.Services
{
	public class OptionDefinitionJava : MergedOption
	{
		public object GetDefaultValue() { throw new System.NotImplementedException(); }
	}
}
