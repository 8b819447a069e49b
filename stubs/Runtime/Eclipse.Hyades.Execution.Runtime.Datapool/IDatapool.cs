using System;

namespace Eclipse.Hyades.Execution.Runtime.Datapool
{
	/// <summary>
	/// The read side of a datapool: its variables (columns).
	/// </summary>
	public interface IDatapool
	{
		int GetVariableCount();
		IDatapoolVariable GetVariable(int index);
	}
}
