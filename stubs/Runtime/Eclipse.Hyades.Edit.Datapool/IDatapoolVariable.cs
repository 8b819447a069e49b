using System;

namespace Eclipse.Hyades.Edit.Datapool
{
	public interface IDatapoolVariable : Eclipse.Hyades.Execution.Runtime.Datapool.IDatapoolVariable
	{
		void SetName(string name);
	}
}
