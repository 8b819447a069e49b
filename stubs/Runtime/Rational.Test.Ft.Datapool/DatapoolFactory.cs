using System;

namespace Rational.Test.Ft.Datapool
{
	public class DatapoolFactory
	{
		private static readonly DatapoolFactory instance = new DatapoolFactory();
		private static readonly IteratorClassName[] iterators = {
			new IteratorClassName("Rational.Test.Ft.Datapool.DatapoolIteratorSequential", "Sequential"),
			new IteratorClassName("Rational.Test.Ft.Datapool.DatapoolIteratorRandom", "Random") };

		public static DatapoolFactory Get() { return instance; }
		public bool IsDatapoolInCache(string datapoolFileName) { throw new System.NotImplementedException(); }
		public object Load(System.IO.FileInfo dpFile, bool shared) { throw new System.NotImplementedException(); }
		public void Unload(Eclipse.Hyades.Edit.Datapool.IDatapool ftData) { throw new System.NotImplementedException(); }
		public void Save(Eclipse.Hyades.Edit.Datapool.IDatapool ftData) { throw new System.NotImplementedException(); }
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
