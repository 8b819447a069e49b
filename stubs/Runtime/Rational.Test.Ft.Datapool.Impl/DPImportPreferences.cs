/*
 * Every member throws NotImplementedException in this stub.
 */
using System;

namespace Rational.Test.Ft.Datapool.Impl
{
	public class DPImportPreferences
	{
		public static Rational.Test.Ft.Datapool.Impl.DPImportPreferences GetDPImportPreferences() { throw new System.NotImplementedException(); }
		public string[] GetFileNameArray() { throw new System.NotImplementedException(); }
		public void Add(string importFile) { throw new System.NotImplementedException(); }
		public void Save() { throw new System.NotImplementedException(); }
	}
}
