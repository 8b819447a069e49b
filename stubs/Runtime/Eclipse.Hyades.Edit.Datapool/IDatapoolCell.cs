using System;

namespace Eclipse.Hyades.Edit.Datapool
{
	public interface IDatapoolCell
	{
		void SetCellValue(string text);
		object GetCellValue();
	}
}
