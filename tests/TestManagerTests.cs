/*
 * Drives a Host through datastore registration under two test-manager states, chosen by the
 * FT_TESTMANAGER environment variable that Start sets before building the Host and Dispose clears
 * after each test. When logged in, a created datastore prompts for registration and can then be
 * registered, renamed by refresh, rejected as a duplicate, and unregistered after confirmation.
 * When only installed, registration has no effect.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Rational.Test.Ft.VisualStudio;
using Xunit;

namespace Tests
{
	public class TestManagerTests : IDisposable
	{
		private Host host;
		private string datastore;

		private void Start(string state)
		{
			Environment.SetEnvironmentVariable("FT_TESTMANAGER", state);
			host = new Host();
			datastore = Path.Combine(host.Folder, "ds1");
		}

		/// <summary>
		/// Clears the variable after each test so the next test's Start sets its own state.
		/// </summary>
		public void Dispose()
		{
			Environment.SetEnvironmentVariable("FT_TESTMANAGER", null);
		}

		[Fact]
		public void ADatastoreIsRegisteredAndUnregisteredWhenLoggedIn()
		{
			Start("loggedin");
			Assert.True(host.Rft.IsTestManagerInstalled());
			Assert.True(host.Rft.IsLoggedIn());
			// When logged in the mailslot suffix is _e, whereas the logged-out test expects _x.
			Assert.Matches(@"_e\d+$", rational_ide.GetIDE().GetMailslotName());
			string seen = Dialogs.Answer(delegate { host.Rft.CreateDatastore(datastore, "ds1", true); }, "No");
			Assert.Contains("Register the datastore", seen);
			Assert.True(host.Rft.CanDatastoreBeRegistered(datastore));

			host.Rft.RegisterDatastore(datastore, "Logical", true);
			Assert.False(host.Rft.CanDatastoreBeRegistered(datastore));
			Assert.True(host.Rft.CanDatastoreBeUnRegistered(datastore));
			string uid = host.Rft.GetScriptSourceUID(datastore);
			Assert.Equal("Logical", host.Rft.GetScriptSourceName(uid));
			Assert.Equal(datastore, host.Rft.GetScriptSourcePath(uid));
			Assert.Equal("TestProject", host.Rft.GetProjectName(datastore));
			// Refreshing replaces the logical name with ds1, the name given at creation.
			host.Rft.RefreshDatastore(datastore, 0);
			Assert.Equal("ds1", host.Rft.GetScriptSourceName(uid));

			seen = Dialogs.Answer(delegate { host.Rft.RegisterDatastore(datastore, "Logical", true); }, "OK");
			Assert.Contains("registered already", seen);

			// Passing false unregisters only after a Yes answer, and No leaves the datastore
			// registered.
			Dialogs.Answer(delegate { host.Rft.RegisterDatastore(datastore, null, false); }, "No");
			Assert.True(host.Rft.CanDatastoreBeUnRegistered(datastore));
			Dialogs.Answer(delegate { host.Rft.RegisterDatastore(datastore, null, false); }, "Yes");
			Assert.False(host.Rft.CanDatastoreBeUnRegistered(datastore));
			Assert.True(host.Rft.CanDatastoreBeRegistered(datastore));

			host.Rft.Terminate();
			Assert.False(host.Rft.IsLoggedIn());
		}

		[Fact]
		public void NothingIsRegisteredWhenLoggedOut()
		{
			Start("installed");
			Assert.True(host.Rft.IsTestManagerInstalled());
			Assert.False(host.Rft.IsLoggedIn());
			Assert.Matches(@"_x\d+$", rational_ide.GetIDE().GetMailslotName());
			host.Rft.CreateDatastore(datastore, "ds1", true);
			Assert.False(host.Rft.CanDatastoreBeRegistered(datastore));
			host.Rft.RegisterDatastore(datastore, "Logical", true);
			Assert.Null(host.Rft.GetProjectName(datastore));
		}
	}
}
