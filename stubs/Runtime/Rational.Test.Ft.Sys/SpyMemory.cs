using System;

namespace Rational.Test.Ft.Sys
{
	public class SpyMemory
	{
		public static void Lock() { throw new System.NotImplementedException(); }
		public static void Unlock() { throw new System.NotImplementedException(); }
	}
}
