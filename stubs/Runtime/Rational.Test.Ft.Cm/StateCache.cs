using System;

namespace Rational.Test.Ft.Cm
{
	public class StateCache
	{
		public static StateCache GetInstance() { throw new System.NotImplementedException(); }
		public void Enable() { throw new System.NotImplementedException(); }
		public void Disable() { throw new System.NotImplementedException(); }
	}
}
