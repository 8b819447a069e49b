using System;

namespace Rational.Test.Ft.Services.Ide
{
	/// <summary>
	/// Refreshes what the IDE keeps of a datastore.
	/// </summary>
	public class RefreshDatastoreService
	{
		private readonly string datastore;
		private readonly string projectName;

		public RefreshDatastoreService(string datastore, string projectName, IMessageDialog messages, IActionMonitor monitor)
		{
			this.datastore = datastore;
			this.projectName = projectName;
		}

		/// <summary>
		/// A datastore registered with test management has its registration updated to the
		/// project's name and the datastore's definition, when logged in.
		/// </summary>
		public void RefreshTMRegistration()
		{
			TestManager testManager = TestManager.GetInstance();
			if (testManager != null && testManager.IsLoggedIn() && TestManager.Registration(datastore, 0) != null)
			{
				testManager.UnregisterDatastore(datastore, true);
				testManager.RegisterDatastore(datastore, projectName);
			}
		}
	}
}
