/*
 * Gets the object's map id; warns if none, else the client highlights it.
 */
using System;
using Rational.Test.Ft.Application;
using Rational.Test.Ft.Script.Impl;

namespace Rational.Test.Ft.Services.Ide
{
	/// <summary>
	/// Has the engine highlight a script's test object in the application under test.
	/// </summary>
	public class HighlightService
	{
		private readonly ide ide;
		private readonly IMessageDialog messages;

		public HighlightService(ide ide, IMessageDialog messages)
		{
			this.ide = ide;
			this.messages = messages;
		}

		public void Run(string datastore, string scriptName, string testObjectName)
		{
			string mapId = ScriptDefinition.Load(datastore, scriptName).GetMapId(testObjectName);
			if (mapId == null)
				messages.ShowWarning(Rational.Test.Ft.Util.Message.Fmt("highlight.notestobject", testObjectName));
			else
				FtClientManager.GetClient(datastore).Highlight(mapId);
		}
	}
}
