using System;

namespace Rational.Test.Ft.Cm
{
	/// <summary>
	/// The state of the check-in under way: 1 while it runs, 2 once a merge was needed.
	/// </summary>
	public class CheckinState
	{
		private static readonly CheckinState instance = new CheckinState();
		private int state;

		public static CheckinState GetInstance() { return instance; }
		public int GetState() { return state; }
		public void SetState(int state) { this.state = state; }
	}
}
