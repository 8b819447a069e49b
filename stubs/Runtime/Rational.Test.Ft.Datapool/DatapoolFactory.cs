using System;

namespace Rational.Test.Ft.Datapool
{
	public class DatapoolFactory
	{
		private static readonly DatapoolFactory instance = new DatapoolFactory();
		private static readonly IteratorClassName[] iterators = {
			new IteratorClassName("Rational.Test.Ft.Datapool.DatapoolIteratorSequential", "Sequential"),
			new IteratorClassName("Rational.Test.Ft.Datapool.DatapoolIteratorRandom", "Random") };

		private readonly System.Collections.Hashtable cache = new System.Collections.Hashtable();

		public static DatapoolFactory Get() { return instance; }

		private static string Key(string file) { return System.IO.Path.GetFullPath(file).ToLowerInvariant(); }

		public bool IsDatapoolInCache(string datapoolFileName) { return cache.ContainsKey(Key(datapoolFileName)); }

		/// <summary>
		/// The datapool of a file, read once and then shared from the cache until it is unloaded.
		/// </summary>
		public object Load(System.IO.FileInfo dpFile, bool shared)
		{
			// This stub ignores shared and always returns the one cached object. The runtime's
			// factory shares the datapool only when shared is true.
			if (!cache.ContainsKey(Key(dpFile.FullName)))
				cache[Key(dpFile.FullName)] = EditDatapool.Read(dpFile.FullName);
			return cache[Key(dpFile.FullName)];
		}

		public void Unload(Eclipse.Hyades.Edit.Datapool.IDatapool ftData) { cache.Remove(Key(((EditDatapool)ftData).File)); }
		public void Save(Eclipse.Hyades.Edit.Datapool.IDatapool ftData) { ((EditDatapool)ftData).Write(((EditDatapool)ftData).File); }
		/// <summary>
		/// The classes that can walk a script's datapool, sequential first.
		/// </summary>
		public IteratorClassName[] GetIteratorClassNames() { return iterators; }

		public class IteratorClassName
		{
			private readonly string name;
			private readonly string description;

			public IteratorClassName(string name, string description)
			{
				this.name = name;
				this.description = description;
			}

			public string GetDescription() { return description; }
			public string GetName() { return name; }
		}
	}
}
