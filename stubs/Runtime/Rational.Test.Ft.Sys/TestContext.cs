using System;

namespace Rational.Test.Ft.Sys
{
	public class TestContext
	{
		public static Rational.Test.Ft.Sys.TestContext GetRunningTestContext() { throw new System.NotImplementedException(); }
		public static void SetMailslotName(string mailslotName) { throw new System.NotImplementedException(); }
		public Rational.Test.Ft.Sys.RegisteredObjects GetRegisteredObjects() { throw new System.NotImplementedException(); }
	}
}
