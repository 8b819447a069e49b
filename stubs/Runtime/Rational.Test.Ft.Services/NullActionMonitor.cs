using System;

namespace Rational.Test.Ft.Services
{
	/// <summary>
	/// A monitor that reports nothing and is never canceled.
	/// </summary>
	public class NullActionMonitor : IActionMonitor
	{
		public void Worked(int monitorIncrement) { }
		public void SetItemCount(int count, int confidence) { }
		public void Verbose(string sFormat) { }
		public void CheckCancel() { }
		public void Done() { }
	}
}
