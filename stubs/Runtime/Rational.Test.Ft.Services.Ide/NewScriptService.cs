using System;
using System.IO;
using Rational.Test.Ft.Application;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Services.Ide
{
	/// <summary>
	/// Creates a script, empty or by recording: its definition with its map, datapool, helper
	/// superclass and datapool iterator, then the script and its helper from the templates.
	/// </summary>
	public class NewScriptService
	{
		private readonly IMessageDialog messages;
		private readonly IActionMonitor monitor;
		private readonly object modes;
		private readonly ide ide;

		public NewScriptService(IMessageDialog messages, IActionMonitor monitor, object modes, ide ide)
		{
			this.messages = messages;
			this.monitor = monitor;
			this.modes = modes;
			this.ide = ide;
		}

		/// <summary>
		/// The map is a shared map's relative name, or empty or the private map's caption for a
		/// private map; the datapool likewise. Recording ends the IDE's
		/// record mode, which the caller set.
		/// </summary>
		public ScriptDefinition Create(string datastore, string script, string map, string datapool, string iteratorClass, string language,
			bool createEmpty, bool notUsed, bool lockRequired, string helperSuperclass, bool overwrite)
		{
			datastore = datastore.TrimEnd('\\', '/');
			script = ScriptDefinition.Dotted(script);
			if (File.Exists(FileManager.GetScriptFile(datastore, script, language)) && !overwrite)
				throw new RationalTestException(Message.Fmt("newscript.exists", script));
			ScriptDefinition definition = new ScriptDefinition(datastore, script);
			if (map == null || map.Length == 0 || map == Message.Fmt("vs.local_map"))
				map = FileManager.GetDataStoreRelativeName(script, 5);
			definition.SetMapName(map.TrimStart('\\', '/'));
			if (datapool == null || datapool.Length == 0 || datapool == Message.Fmt("vs.local_datapool"))
				datapool = FileManager.GetPrivateDatasetName(script);
			definition.SetDatasetName(datapool.TrimStart('\\', '/'));
			definition.SetHelperSuperClass(helperSuperclass == null || helperSuperclass.Length == 0 || helperSuperclass == "RationalTestScript" ? null : helperSuperclass);
			definition.SetIteratorClass(iteratorClass);
			string[] recorded = null;
			if (definition.IsPrivateMap())
				new MapFile(Path.Combine(datastore, definition.GetMapName())).Write();
			if (!createEmpty)
			{
				try
				{
					recorded = FtClientManager.GetClient(datastore).Record(definition);
				}
				finally
				{
					IdeModes.Call(modes, "SetToAfterRecord");
				}
			}
			definition.Store();
			ScriptFiles.WriteScript(datastore, script, language, recorded);
			ScriptFiles.WriteHelper(definition, language);
			monitor.Worked(1);
			return definition;
		}
	}
}
