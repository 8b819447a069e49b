using System;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Services
{
	/// <summary>
	/// The IDE that registered itself in the running test context.
	/// </summary>
	internal class RegisteredIde
	{
		public static ide Get()
		{
			foreach (object registered in TestContext.GetRunningTestContext().GetRegisteredObjects().GetObjects())
				if (registered is ide)
					return (ide)registered;
			throw new InvalidOperationException("No IDE is registered in the test context.");
		}
	}
}
