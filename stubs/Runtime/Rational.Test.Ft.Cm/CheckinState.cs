using System;

namespace Rational.Test.Ft.Cm
{
	public class CheckinState
	{
		public static CheckinState GetInstance() { throw new System.NotImplementedException(); }
		public int GetState() { throw new System.NotImplementedException(); }
		public void SetState(int state) { throw new System.NotImplementedException(); }
	}
}
