using System;

namespace Rational.Test.Ft.Sys
{
	public class RegisteredObjects
	{
		public void AddPersistentObject(string name, object obj) { throw new System.NotImplementedException(); }
	}
}
