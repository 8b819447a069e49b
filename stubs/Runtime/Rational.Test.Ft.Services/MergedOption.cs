using System;

namespace Rational.Test.Ft.Services
{
	public class MergedOption
	{
		public void OverrideDefaultValue(object arg0) { throw new System.NotImplementedException(); }
		public object GetDefaultValue() { throw new System.NotImplementedException(); }
		public string GetName() { throw new System.NotImplementedException(); }
		public int GetOptionType() { throw new System.NotImplementedException(); }
		public string GetLabel() { throw new System.NotImplementedException(); }
		public object GetDefault() { throw new System.NotImplementedException(); }
		public System.Collections.ArrayList GetLegalValues() { throw new System.NotImplementedException(); }
		public void RestoreDefaultValue() { throw new System.NotImplementedException(); }
		public bool IsDefaultValueOverridden() { throw new System.NotImplementedException(); }
		public void Validate(string optionValue) { throw new System.NotImplementedException(); }
	}
}
