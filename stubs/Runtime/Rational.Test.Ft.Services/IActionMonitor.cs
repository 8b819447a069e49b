using System;

namespace Rational.Test.Ft.Services
{
	public interface IActionMonitor
	{
		void Worked(int monitorIncrement);
		void SetItemCount(int count, int confidence);
		void Verbose(string sFormat);
		void CheckCancel();
		void Done();
	}
}
