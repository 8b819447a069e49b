using System;

namespace Eclipse.Hyades.Edit.Datapool
{
	public interface IDatapoolEquivalenceClass
	{
		int GetRecordCount();
		Eclipse.Hyades.Edit.Datapool.IDatapoolRecord ConstructRecord(object[] cells);
		void AppendRecord(Eclipse.Hyades.Edit.Datapool.IDatapoolRecord rec);
		object GetRecord(int i);
	}
}
