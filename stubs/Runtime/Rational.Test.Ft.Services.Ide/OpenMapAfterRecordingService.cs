using System;
using System.IO;
using Rational.Test.Ft.Application;
using Rational.Test.Ft.Script.Impl;

namespace Rational.Test.Ft.Services.Ide
{
	/// <summary>
	/// After recording with a large map, opens the map in the engine's map editor so that the
	/// user can look over what the recording added.
	/// </summary>
	public class OpenMapAfterRecordingService
	{
		private readonly IMessageDialog messages;

		public OpenMapAfterRecordingService(IMessageDialog messages)
		{
			this.messages = messages;
		}

		public void run(string datastore, string script, ScriptDefinition definition, long mapLength)
		{
			FtClientManager.GetClient(datastore).EditFile(Path.Combine(datastore, definition.GetMapName()), null, definition.GetScriptName());
		}
	}
}
