using System;

namespace Rational.Test.Ft.Sys
{
	/// <summary>
	/// The test context of this process: the objects registered with it and the mailslot name
	/// under which the process is reached.
	/// </summary>
	public class TestContext
	{
		private static TestContext running;
		private static string mailslotName;
		private readonly RegisteredObjects registeredObjects = new RegisteredObjects();

		public static TestContext GetRunningTestContext()
		{
			if (running == null)
				running = new TestContext();
			return running;
		}

		public static void SetMailslotName(string name)
		{
			mailslotName = name;
		}

		public RegisteredObjects GetRegisteredObjects()
		{
			return registeredObjects;
		}
	}
}
