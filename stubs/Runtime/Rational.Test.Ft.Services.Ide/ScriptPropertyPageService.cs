using System;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Services.Ide
{
	/// <summary>
	/// A script's property page over its definition: helper superclass, datapool, map and
	/// datapool iterator.
	/// </summary>
	public class ScriptPropertyPageService
	{
		private readonly string datastore;
		private readonly ScriptDefinition definition;

		public ScriptPropertyPageService(string datastore, string script)
		{
			this.datastore = datastore;
			definition = ScriptDefinition.Load(datastore, script);
		}

		public string GetHelperSuperClass() { return definition.GetHelperSuperClass(); }
		public string GetMapName() { return definition.IsPrivateMap() ? Message.Fmt("vs.local_map") : definition.GetMapName(); }

		public string GetDatapoolName()
		{
			return definition.IsPrivateDataset() ? GetDefaultDatapool() : definition.GetDatasetName();
		}

		/// <summary>
		/// The datastore's helper superclass, which new scripts take.
		/// </summary>
		public string GetDefaultHelperSuperClass() { return new DatastorePropertyPageService(datastore).GetHelperSuperClass(); }

		/// <summary>
		/// The datapool of a script that names none: its private datapool.
		/// </summary>
		public string GetDefaultDatapool() { return Message.Fmt("vs.local_datapool"); }

		public string GetIteratorClass() { return definition.GetIteratorClass(); }

		public void SetIteratorClass(string iterator)
		{
			definition.SetIteratorClass(iterator);
			definition.Store();
		}

		/// <summary>
		/// Stores the helper superclass and the datapool; the private datapool's caption keeps
		/// the script on its private datapool.
		/// </summary>
		public void SetScriptProperties(string superclass, string datapool)
		{
			definition.SetHelperSuperClass(superclass);
			if (datapool != GetDefaultDatapool())
				definition.SetDatasetName(datapool);
			else if (!definition.IsPrivateDataset())
				definition.SetDatasetName(FileManager.GetPrivateDatasetName(definition.GetScriptName()));
			definition.Store();
		}
	}
}
