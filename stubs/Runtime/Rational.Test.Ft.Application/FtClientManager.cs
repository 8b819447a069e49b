using System;
using System.Collections;

namespace Rational.Test.Ft.Application
{
	/// <summary>
	/// The clients of the test engine, one a datastore ("" for none), made on first use once
	/// the manager is created; a new client's engine reads the IDE's fonts as it starts.
	/// </summary>
	public class FtClientManager
	{
		private static Hashtable clients;

		public static void CreateFtClientManager(string ivoryInstall, string jarPath, string mailslot, string ideType)
		{
			clients = new Hashtable();
		}

		public static rational_ft_client GetClient(string datastore)
		{
			return GetClient(datastore, true);
		}

		/// <summary>
		/// The stand-in has no engine process to start, so startEngine is not used.
		/// </summary>
		public static rational_ft_client GetClient(string datastore, bool startEngine)
		{
			if (clients == null)
				throw new InvalidOperationException("The test engine's client manager has not been created.");
			string key = datastore == null ? "" : datastore;
			rational_ft_client client = (rational_ft_client)clients[key];
			if (client == null)
			{
				client = new rational_ft_client(key);
				clients[key] = client;
				client.FontChange();
			}
			return client;
		}

		public static IEnumerable GetAllClients()
		{
			return clients == null ? new ArrayList() : new ArrayList(clients.Values);
		}

		public static void CloseClient(string datastore)
		{
			if (clients != null)
				clients.Remove(datastore);
		}

		public static void Close()
		{
			clients = null;
		}
	}
}
