using System;

namespace Eclipse.Hyades.Edit.Datapool
{
	public interface IDatapool : Eclipse.Hyades.Execution.Runtime.Datapool.IDatapool
	{
		int GetVariableIndex(string name);
		Eclipse.Hyades.Edit.Datapool.IDatapoolVariable ConstructVariable();
		void InsertVariable(Eclipse.Hyades.Edit.Datapool.IDatapoolVariable column, int nColumn);
		void AppendVariable(Eclipse.Hyades.Edit.Datapool.IDatapoolVariable column);
		int GetEquivalenceClassCount();
		object ConstructEquivalenceClass();
		void AppendEquivalenceClass(object constructEquivalenceClass);
		int GetDefaultEquivalenceClassIndex();
		object GetEquivalenceClass(int ic);
	}
}
