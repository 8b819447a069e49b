using System;
using System.Collections;
using System.IO;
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
			string[] recorded;
			IdeModes.Call(modes, "SetToRecord");
			try
			{
				recorded = FtClientManager.GetClient(datastore).Record(definition);
			}
			finally
			{
				IdeModes.Call(modes, "SetToAfterRecord");
			}
			string file = definition.GetScriptFile().FullName;
			ArrayList lines = new ArrayList(File.ReadAllLines(file));
			string indent = afterLine <= lines.Count ? ((string)lines[afterLine - 1]).Substring(0, ((string)lines[afterLine - 1]).Length - ((string)lines[afterLine - 1]).TrimStart().Length) : "";
			for (int i = recorded.Length - 1; i >= 0; i--)
				lines.Insert(Math.Min(afterLine, lines.Count), indent + recorded[i]);
			File.WriteAllLines(file, (string[])lines.ToArray(typeof(string)));
			definition.Store();
			ScriptFiles.WriteHelper(definition, "vb");
		}
	}
}
