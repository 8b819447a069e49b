using System;

namespace Rational.Test.Ft.Services.Ide
{
	/// <summary>
	/// The IDE's dialog that asks how to play a script back: its log and its arguments.
	/// </summary>
	public interface ILogDialog
	{
		void SetChooseLog(bool chooseLog);
		void SetSpecifyArguments(bool specifyArguments);
		bool Show(string datastore, string logstore, string script);
		string GetLogName();
		string GetRunArguments();
		bool IsInteractive();
		string GetRunIteration();
	}
}
