using System;

namespace Rational.Test.Ft.Datapool
{
	public class DatapoolFactory
	{
		public static Rational.Test.Ft.Datapool.DatapoolFactory Get() { throw new System.NotImplementedException(); }
		public bool IsDatapoolInCache(string datapoolFileName) { throw new System.NotImplementedException(); }
		public object Load(System.IO.FileInfo dpFile, bool arg1) { throw new System.NotImplementedException(); }
		public void Unload(Eclipse.Hyades.Edit.Datapool.IDatapool ftData) { throw new System.NotImplementedException(); }
		public void Save(Eclipse.Hyades.Edit.Datapool.IDatapool ftData) { throw new System.NotImplementedException(); }
		public Rational.Test.Ft.Datapool.DatapoolFactory.IteratorClassName[] GetIteratorClassNames() { throw new System.NotImplementedException(); }
		public class IteratorClassName
		{
			public string GetDescription() { throw new System.NotImplementedException(); }
			public string GetName() { throw new System.NotImplementedException(); }
		}
	}
}
