/*
 * First page of the export wizard: it sets its labels and reads the CSV path and separator from
 * its control. While visible it reads these values live from the control; otherwise it returns the
 * last ones stored. Before finishing, a typed path that names an existing file must be confirmed
 * by the user. ExportDatapool hands the export to ExportDatapoolService.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Rational.Test.Ft;
using Rational.Test.Ft.SFC;
using Rational.Test.Ft.Services.Ide;
using Rational.Test.Ft.Ui;
using Rational.Test.Ft.Ui.WizardDialog;
using Rational.Test.Ft.Util;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Dp
{
	/// <summary>
	/// First page in ExportDatapoolWizard.
	/// </summary>
	internal class ExportDatapoolPage : WizardPage
	{
		private ExportDatapoolPageControl pageControl;
		
		private string fromFile;
		
		private string datastore;

		private string datapoolFile;

		private string separator;
		private bool isVisible;
		private bool bFinish = true;

		public ExportDatapoolPage(string datastore, string datapoolFile)
		{
			this.pageControl = new ExportDatapoolPageControl(this);
			SetControl(pageControl);
			this.datastore = datastore;
			this.datapoolFile = datapoolFile;
		}

		public override void SetVisible(bool visible)
		{
			isVisible = visible;
			if (visible)
			{
				ExportDatapoolWizard exportDatapoolWizard = (ExportDatapoolWizard)GetWizard();
				// The datastore is refreshed from the wizard each time the page is shown.
				this.datastore = exportDatapoolWizard.GetDatastore();
				SetTitle(Message.Fmt("vs.exportdatapoolpage.title"));
				SetDescription(Message.Fmt("vs.exportdatapoolpage.desc"));
				SetImage(4);
				pageControl.labelExportDatapoolFile.Text = Message.Fmt("vs.exportdatapoolpage.export", this.datapoolFile);
				pageControl.labelFile.Text = Message.Fmt("vs.exportdatapoolpage.file");
				pageControl.buttonBrowse.Text = Message.Fmt("vs.exportdatapoolpage.browse");
				pageControl.labelSeparator.Text = Message.Fmt("vs.newdatapoolpage.separator");
				SetDatapoolValues();
				// Completion depends only on whether the path box is non-empty.
				SetPageComplete(pageControl.IsPageComplete());
			}
		}

		public override void PerformHelp()
		{
			rational_ide.GetIDE().OpenHelp("dpExportdb.htm");
		}
		private void SetDatapoolValues()
		{
			ExportDatapoolWizard w = (ExportDatapoolWizard)GetWizard();
			string container = w.GetContainer();
		}

		public void SetExportFile(string fromFile)
		{
			this.fromFile = fromFile;
		}

		public string GetExportFile()
		{
			// Reads the control only while shown; otherwise returns the value set earlier or last
			// read.
			if (isVisible == true)
				fromFile = pageControl.GetExportFile();
			return fromFile;
		}

		public string GetSeparator()
		{
			if (isVisible == true)
				separator = pageControl.GetSeparator();
			return separator;
		}

		public override bool PreProcessFinish()
		{
			fromFile = pageControl.GetExportFile();
			// Only a typed path is checked; a path chosen with the browse dialog skips the
			// confirmation. Example: typing out when out.csv exists asks first, because
			// GetExportFile has already added the .csv suffix; answering No returns false.
			if (!pageControl.IsFromBrowse())
			{
				FileInfo tmpFile = new FileInfo(fromFile);
				if (tmpFile.Exists)
				{
					if (MessageBox.Show(Message.Fmt("exportdatapooltocsv.warning", fromFile), Message.Fmt("exportdatapooltocsv.title"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
						bFinish = true;
					else
						bFinish = false;
				}else{
					bFinish = true;
				}
			}else{
				bFinish = true;
			}
			return bFinish;
		}

		public void ExportDatapool(String dpFileName, String exportName, String separator)
		{
			new ExportDatapoolService(dpFileName, exportName, separator).ExecuteExport();
		}
	}
}
