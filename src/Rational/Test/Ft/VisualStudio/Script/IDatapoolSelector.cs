/*
 * Declares a way to ask for a datapool name, given a datastore and the current datapool.
 */
using System;

namespace Rational.Test.Ft.VisualStudio.Script
{
	public interface IDatapoolSelector
	{
		string AskForDatapoolName(string datastore, string currentDatapool);
	}
}
