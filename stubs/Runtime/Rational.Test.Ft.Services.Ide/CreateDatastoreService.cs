using System;
using System.IO;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Services.Ide
{
	/// <summary>
	/// Creates a datastore or opens an existing one, and adds its project to the IDE.
	/// </summary>
	public class CreateDatastoreService
	{
		private readonly IMessageDialog messages;
		private readonly IActionMonitor monitor;

		public CreateDatastoreService(IMessageDialog messages, IActionMonitor monitor)
		{
			this.messages = messages;
			this.monitor = monitor;
		}

		/// <summary>
		/// With create, makes a new datastore in the folder: its definition, its project
		/// "&lt;name&gt;.rftvs" and its VB project "&lt;name&gt; - &lt;tool title&gt;.vbproj";
		/// otherwise the folder must hold a datastore already. Then registers it with test
		/// management when asked and adds it to the IDE.
		/// </summary>
		public bool register(string datastoreLocation, string datastoreName, bool registerInTM, bool create)
		{
			if (create)
			{
				if (DatastoreDefinition.IsValidDatastore(datastoreLocation))
					throw new RationalTestException(Message.Fmt("datastore.exists", datastoreLocation));
				Directory.CreateDirectory(datastoreLocation);
				DatastoreDefinition.Create(datastoreLocation);
				File.WriteAllText(Path.Combine(datastoreLocation, datastoreName + "." + FileManager.GetProjectSuffix()), "datastore=" + datastoreName + Environment.NewLine);
				File.WriteAllText(Path.Combine(datastoreLocation, datastoreName + " - " + Message.Fmt("ide.tool_title") + ".vbproj"),
					"<Project><PropertyGroup><RootNamespace>" + datastoreName.Replace(" ", "_") + "</RootNamespace></PropertyGroup></Project>");
				monitor.Worked(1);
			}
			else if (!DatastoreDefinition.IsValidDatastore(datastoreLocation))
				throw new RationalTestException(Message.Fmt("datastore.invalid", datastoreLocation));
			if (registerInTM)
				TestManager.GetInstance().RegisterDatastore(datastoreLocation, datastoreName);
			RegisteredIde.Get().AddDatastore(datastoreLocation, datastoreName);
			return true;
		}
	}
}
