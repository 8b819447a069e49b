using System;

namespace Eclipse.Hyades.Execution.Runtime.Datapool
{
	public interface IDatapoolVariable
	{
		string GetName();
	}
}
