using System;
using Rational.Console;
using Rational.Test.Ft;
using Rational.Test.Ft.Ui.WizardDialog;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.VisualStudio.Dialogs;

namespace Rational.Test.Ft.VisualStudio.Dp
{
	/// <summary>
	/// Summary description for ExportDatapoolWizard.
	/// </summary>
	internal class ExportDatapoolWizard : Wizard
	{
		private ExportDatapoolPage exportDatapoolPage;

		private string datastore;

		private string datapoolFile;

		// When editor is open, wizard dialog will not block current thread
		// so you can open another wizard while another dialog is open ...
		// this flag is used to block this by allowing one export wizard at a time.
		private static bool bWizardOpen = false;

		/// <summary>
		/// Set the internal wizard open flag when wizard is started.
		/// </summary>
		/// <returns>false if the flag is already set, true is the flag is unset and now set.</returns>
		private static bool SetWizardOpenFlag()
		{
			lock(typeof(ExportDatapoolWizard))
			{
				if (bWizardOpen != false)
					return false;
				else
					return bWizardOpen = true;
			}
		}

		/// <summary>
		/// Unset the internal wizard open flag when wizard is stopped
		/// </summary>
		private static void UnsetWizardOpenFlag()
		{
			lock(typeof(ExportDatapoolWizard))
				bWizardOpen = false;
		}
		public static bool IsExportDatapoolWizardOpen()
		{
			lock(typeof(ExportDatapoolWizard))
				return bWizardOpen;
		}

		/// <summary>
		/// Creates a new instance of ExportDatapoolWizard with default title and image.
		/// </summary>
		public ExportDatapoolWizard(string datastore, string datapoolFile)
		{
			this.datastore = datastore;
			this.datapoolFile = datapoolFile;
			// The flag should be clear here; if it is not, this is only logged and the wizard
			// still opens.
			if (!SetWizardOpenFlag())
				debug.Verbose("BUGBUG!!! How can the flag not be released by last export datapool wizard?");
		}

		public override void AddPages()
		{
			exportDatapoolPage = new ExportDatapoolPage(datastore, datapoolFile);
			AddPage(exportDatapoolPage);
		}

		public override bool PerformFinish()
		{
			string sourceDpFile, exportedCSVFile, separator;
			// The wizard is over once it finishes, so the flag is released here as on cancel.
			UnsetWizardOpenFlag();
			UIMessage m = new UIMessage();
			// The source is the datastore joined to the datapool's relative path.
			sourceDpFile												 = datastore + System.IO.Path.DirectorySeparatorChar + datapoolFile;
			exportedCSVFile			= exportDatapoolPage.GetExportFile();
			separator	= exportDatapoolPage.GetSeparator();
			try
			{
				exportDatapoolPage.ExportDatapool(sourceDpFile, exportedCSVFile, separator);
				return true;
			}catch(Exception e)
			{
				m.ShowThrowableAsErrorDetail(Message.Fmt("exportoperation.write_failed"), e);
				return false;
			}
		}

		public string GetDatastore()
		{
			return datastore;
		}

		/// <summary>
		/// Cancel releases the open flag, as finishing does.
		/// </summary>
		public override bool PerformCancel()
		{
			UnsetWizardOpenFlag();
			return base.PerformCancel();
		}

		public override void Dispose()
		{
			base.Dispose ();
		}
	
		/// <summary>
		/// Debug channel for this class.
		/// </summary>
		private static FtDebug debug = new FtDebug("Net");
	}
}
