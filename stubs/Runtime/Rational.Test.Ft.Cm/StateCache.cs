using System;

namespace Rational.Test.Ft.Cm
{
	/// <summary>
	/// Marks the span of an operation over many elements. The version-control stand-in reads
	/// each state from its small state file when asked, so it keeps no states of its own.
	/// </summary>
	public class StateCache
	{
		private static readonly StateCache instance = new StateCache();

		public static StateCache GetInstance() { return instance; }

		public bool IsEnabled { get; private set; }

		public void Enable() { IsEnabled = true; }
		public void Disable() { IsEnabled = false; }
	}
}
