using System;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Vp.Impl
{
	/// <summary>
	/// A baseline that the user entered by hand.
	/// </summary>
	public class TestData
	{
		private readonly Properties metadata;

		internal TestData(Properties metadata)
		{
			this.metadata = metadata;
		}

		public object GetVPMetaData(string key) { return metadata.Get(key); }
	}
}
