using System;

namespace Rational.Test.Ft.Services.Ide
{
	public interface IMessageDialog
	{
		void ShowWarning(string message);
		bool AskYesNoQuestion(string message);
	}
}
