using System;
using System.Collections;

namespace Rational.Test.Ft.Sys
{
	/// <summary>
	/// Objects registered by name, kept for the life of the process.
	/// </summary>
	public class RegisteredObjects
	{
		private readonly Hashtable objects = new Hashtable();

		public void AddPersistentObject(string name, object obj)
		{
			objects[name] = obj;
		}

		public ICollection GetObjects()
		{
			return objects.Values;
		}
	}
}
