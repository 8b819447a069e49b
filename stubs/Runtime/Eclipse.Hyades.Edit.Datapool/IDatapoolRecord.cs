using System;

namespace Eclipse.Hyades.Edit.Datapool
{
	public interface IDatapoolRecord
	{
		Eclipse.Hyades.Edit.Datapool.IDatapoolCell GetCell(int iDefValueColumn);
		int GetCellCount();
	}
}
