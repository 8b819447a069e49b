using System;
using System.Windows.Forms;

using Rational.Test.Ft.Project;
using Rational.Test.Ft.Provider;
using Rational.Test.Ft.Ui.WizardDialog;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Enums;

namespace Rational.Test.Ft.VisualStudio.Dp
{
	/// <summary>
	/// Summary description for NewDatapoolWizard.
	/// 
	/// VS.NET Wizard to create a new datapool.
	/// </summary>
	internal class NewDatapoolWizard : Wizard
	{
		private static FtDebug debug = new FtDebug("Net");

		/// <summary>
		/// This flag is process-wide, so at most one wizard claims it at a time.
		/// </summary>
		private static bool bWizardOpen = false;

		private NewDatapoolPage newDatapoolPage;
		string datastore;
		string datapoolFile;

		/* If two threads call this function simultaneously, the
		 * second one to call will just get false.
		 */
		private static bool SetWizardOpenFlag()
		{
			// All three accessors lock the same Type object, which makes the test-and-set atomic.
			Type t = Type.GetType("Rational.Test.Ft.VisualStudio.Dp.NewDatapoolWizard");
			System.Threading.Monitor.Enter(t);
			try
			{
				if (bWizardOpen)
				{
					return false;
				}
				else
				{
					// The assignment yields true, claiming the flag for this caller.
					return (bWizardOpen = true);
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(t);
			}
		}

		private static void UnsetWizardOpenFlag()
		{
			Type t = Type.GetType("Rational.Test.Ft.VisualStudio.Dp.NewDatapoolWizard");
			System.Threading.Monitor.Enter(t);
			try
			{
				bWizardOpen = false;
			}
			finally
			{
				System.Threading.Monitor.Exit(t);
			}
		}

		public static bool IsNewDatapoolWizardOpen()
		{
			Type t = Type.GetType("Rational.Test.Ft.VisualStudio.Dp.NewDatapoolWizard");
			System.Threading.Monitor.Enter(t);
			try
			{
				return bWizardOpen;
			}
			finally
			{
				System.Threading.Monitor.Exit(t);
			}
		}

		public NewDatapoolWizard(string datastore, string datapoolFile)
			
		{
			this.datastore = datastore;
			this.datapoolFile = datapoolFile;
			// If the flag is already held, only a verbose message is logged and construction
			// continues.
			if (!SetWizardOpenFlag())
			{
				debug.Verbose("BUGBUG!!! How can the flag not be released by last new datapool wizard?");
			}
		}

		/// <summary>
		/// Called from the Wizard Base Dialog and used to add wizard pages
		/// </summary>
		override public void AddPages()
		{
			newDatapoolPage = new NewDatapoolPage(datastore, datapoolFile);
			AddPage(newDatapoolPage);
		}

		override public bool PerformFinish()
		{
			UnsetWizardOpenFlag();
			newDatapoolPage.GetImportFile();
			newDatapoolPage.GetSeparator();
			newDatapoolPage.IsFirstRowHeader();
			newDatapoolPage.CreateNewDatapool();
			return true;
		}

		public string GetDatastore()
		{
			return datastore;
		}

		override public bool PerformCancel()
		{
			// Need to handle the case where we back out of the wizard
			// rather than completing it.
			UnsetWizardOpenFlag();
			// The flag is released before the base cancel runs.
			return base.PerformCancel();
		}

		/// <summary>
		/// Called when the wizard is closed, this is where any clean up should be performed
		/// </summary>
		override public void Dispose()
		{
			base.Dispose();
		}

	}
}
