/*
 * Enables the default test environments one at a time through the test client while a progress
 * display runs. A separate action enables the default JRE. Any failure is shown as a detailed
 * error dialog.
 */
using System;
using Rational.Test.Ft.Application;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.VisualStudio.Dialogs;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.VisualStudio
{
	/// <summary>
	/// Enable the default environments
	/// </summary>
	public class EnableDefaultEnvironmentsAction
	{
        static FtDebug debug = new FtDebug("vsnet");

        /// <summary>
        /// Total progress units. The first 100 go to the foreground-lock step and the remaining
        /// 1400 are shared among the environments.
        /// </summary>
        private const int PROGRESS_SIZE = 1500;
		public EnableDefaultEnvironmentsAction()
		{ }

		public void Run()
		{
			UIFeedback display = new UIFeedback();
			display.BeginTask(Message.Fmt("vs.enabledefaultenvironmentsaction.enablingenvironments"), PROGRESS_SIZE);
			display.SubTask(Message.Fmt("vs.enabledefaultenvironmentsaction.settingflt"), 100);
            try
            {
                // Sets the foreground lock timeout to zero before any environment is enabled.
                Sys.OperatingSystem.SetForegroundLockTimeout(0);
                Application.rational_ft_client client = Application.FtClientManager.GetClient("");
                int defaultEnvironmentsCount = client.GetDefaultEnvironmentsCount();
                if (defaultEnvironmentsCount > 0)
                {
                    // Gives each environment an equal share of the 1400 remaining units, minus
                    // one. For example, 7 environments get floor(1400 / 7) - 1 = 199 units each,
                    // and 0 environments skip this branch, so there is no division by zero.
                    int increments = (int)(Math.Floor((PROGRESS_SIZE - 100.0) / defaultEnvironmentsCount) - 1);
                    for (int ndx = 0; ndx < defaultEnvironmentsCount; ndx++)
                    {
                        // Each call enables the next environment on the client and returns its
                        // name, so the loop runs exactly as many times as the count the client
                        // reported.
                        string environmentName = client.EnableNextDefaultEnvironment();
                        display.SubTask(Message.Fmt("vs.enabledefaultenvironmentsaction.enablingenvironment", environmentName), increments);
                        // Passes a running total that grows with the index: for 199 units per
                        // environment this is 199, 398, 597, and so on.
                        display.Worked(increments * (ndx + 1));
                    }
                }
                else
                {
                    if (FtDebug.DEBUG) debug.Debug("EnableDefaultEnvironmentsAction.Run() : GetDefaultEnvironmentsCount is zero");
                }
            }
            catch (Exception t)
            {
                UIMessage message = new UIMessage();
                message.ShowThrowableAsErrorDetail(Message.Fmt("vs.enabledefaultenvironmentsaction.error"), t);
            }
            finally
            {
                // Runs on success, on error and on the zero-count path, so the progress display is
                // always closed.
                display.Done();
            }
        }
	}

    /// <summary>
    /// Enables the default JRE through the test client and reports any exception with the same
    /// error text that the environments action uses.
    /// </summary>
    public class EnableDefaultJREAction
    {
        public EnableDefaultJREAction()
        { }

        public void Run()
        {
            try
            {
                Application.rational_ft_client client = Application.FtClientManager.GetClient("");
                client.EnableDefaultJRE();
            }
            catch (Exception t)
            {
                UIMessage message = new UIMessage();
                message.ShowThrowableAsErrorDetail(Message.Fmt("vs.enabledefaultenvironmentsaction.error"), t);
            }
        }
	}
}
