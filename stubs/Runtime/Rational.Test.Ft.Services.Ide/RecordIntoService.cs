using System;
using Rational.Test.Ft.Application;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Services.Ide
{
	/// <summary>
	/// Records into a script after one of its lines: the IDE steps aside while the engine
	/// records, the recorded lines go into the script file, and what the recording met into
	/// the script's map, definition and helper.
	/// </summary>
	public class RecordIntoService
	{
		private readonly object modes;
		private readonly IMessageDialog messages;
		private readonly ide ide;

		public RecordIntoService(object modes, IMessageDialog messages, ide ide)
		{
			this.modes = modes;
			this.messages = messages;
			this.ide = ide;
		}

		public void Run(string datastore, string script, int afterLine)
		{
			ScriptDefinition definition = ScriptDefinition.Load(datastore, script);
			string[] recorded = IdeModes.Recording(modes, delegate { return FtClientManager.GetClient(datastore).Record(definition); });
			ScriptFiles.InsertLines(definition.GetScriptFile().FullName, afterLine, afterLine - 1, recorded);
			definition.Store();
			ScriptFiles.WriteHelper(definition, "vb");
		}
	}
}
