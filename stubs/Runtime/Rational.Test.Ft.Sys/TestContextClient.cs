using System;

namespace Rational.Test.Ft.Sys
{
	/// <summary>
	/// Joins this process to the test context.
	/// </summary>
	public class TestContextClient
	{
		public static void Create()
		{
			TestContext.GetRunningTestContext();
		}
	}
}
