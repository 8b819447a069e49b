/*
 * The constructor ignores its arguments, and Run throws NotImplementedException.
 */
using System;

namespace Rational.Test.Ft.Datapool.Impl
{
	public class DatapoolCreate
	{
		public DatapoolCreate(string datastore, string datapoolFileString, string fromFile, string separator, bool firstRowHeader, bool arg5, bool arg6) { }
		public void Run() { throw new System.NotImplementedException(); }
	}
}
