using System;
using System.IO;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Services.Ide
{
	/// <summary>
	/// Works out the command line that plays a script back: the user picks the log (unless the
	/// default log is to be used) and gives the arguments in the IDE's dialog.
	/// </summary>
	public class ScriptLauncherService
	{
		public const string LOGS = "_logs";
		private readonly IMessageDialog messages;
		private readonly ILogDialog dialog;

		public ScriptLauncherService(IMessageDialog messages, ILogDialog dialog)
		{
			this.messages = messages;
			this.dialog = dialog;
		}

		/// <summary>
		/// The command line, or null when the user cancels.
		/// </summary>
		public string GetRationalFtArguments(ide ide, string datastore, string projectName, string script)
		{
			bool chooseLog = !OptionManager.GetBoolean("rt.use_default_log_info");
			dialog.SetChooseLog(chooseLog);
			dialog.SetSpecifyArguments(true);
			string logstore = datastore.TrimEnd('\\', '/') + LOGS;
			if (!dialog.Show(datastore, logstore, script))
				return null;
			string log = chooseLog ? dialog.GetLogName() : script.Replace('.', '_');
			string iterations = dialog.GetRunIteration();
			string arguments = dialog.GetRunArguments();
			return "-datastore \"" + datastore + "\" -log \"" + log + "\""
				+ (iterations == null || iterations.Length == 0 ? "" : " -iterationCount " + iterations)
				+ (dialog.IsInteractive() ? "" : " -nointeractive")
				+ " -playback " + script
				+ (arguments == null || arguments.Length == 0 ? "" : " -args " + arguments);
		}
	}
}
