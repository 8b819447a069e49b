/*
 * Control for the export page: a text box and browse button for the CSV target and a combo of
 * separators. It tracks the path, whether it came from browsing, and whether the page can
 * complete. It also converts the separator's display text to the character that is written.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Rational.Test.Ft.Util;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Dp
{
	internal class ExportDatapoolPageControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The space and tab entries are localized display labels; GetSeparator maps them back to a
		/// real space or tab.
		/// </summary>
		private string[] CSV_SEPARATORS = {",", ";", ":", Message.Fmt("vs.csv.separator.space"), Message.Fmt("vs.csv.separator.tab"), "*"};
	
		private System.ComponentModel.Container components = null;

		public Label labelExportDatapoolFile;

		public Label labelFile;
		
		public TextBox textBoxCSVFile;

		public Label labelSeparator;

		public ComboBox comboBoxSeparators;

		public Button buttonBrowse;

		private string exportFile;

		private string separator;

		private bool bPageComplete = false;

		private bool bFromBrowse = false;

		private ExportDatapoolPage page;

		public ExportDatapoolPageControl(ExportDatapoolPage page)
		{
			InitializeComponent();
			this.page= page;
			this.comboBoxSeparators.Items.AddRange(CSV_SEPARATORS);
			this.comboBoxSeparators.SelectedIndex = 0;

		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()

		{
			this.labelExportDatapoolFile = new System.Windows.Forms.Label();
			this.labelFile = new System.Windows.Forms.Label();
			this.textBoxCSVFile = new System.Windows.Forms.TextBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.labelSeparator = new System.Windows.Forms.Label();
			this.comboBoxSeparators = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// labelExportDatapoolFile
			// 
			this.labelExportDatapoolFile.AutoSize = true;
			this.labelExportDatapoolFile.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelExportDatapoolFile.Location = new System.Drawing.Point(16, 16);
			this.labelExportDatapoolFile.Name = "labelExportDatapoolFile";
			this.labelExportDatapoolFile.Size = new System.Drawing.Size(121, 17);
			this.labelExportDatapoolFile.TabIndex = 0;
			this.labelExportDatapoolFile.Text = "labelExportDatapoolFile";
			// 
			// labelFile
			// 
			this.labelFile.AutoSize = true;
			this.labelFile.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelFile.Location = new System.Drawing.Point(16, 40);
			this.labelFile.Name = "labelFile";
			this.labelFile.Size = new System.Drawing.Size(45, 17);
			this.labelFile.TabIndex = 1;
			this.labelFile.Text = "labelFile";
			// 
			// textBoxCSVFile
			// 
			this.textBoxCSVFile.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBoxCSVFile.Location = new System.Drawing.Point(16, 64);
			this.textBoxCSVFile.Name = "textBoxCSVFile";
			this.textBoxCSVFile.Size = new System.Drawing.Size(368, 21);
			this.textBoxCSVFile.TabIndex = 2;
			this.textBoxCSVFile.Text = "";
			this.textBoxCSVFile.TextChanged += new System.EventHandler(this.textBoxCSVFile_TextChanged);
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonBrowse.Location = new System.Drawing.Point(400, 64);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(80, 23);
			this.buttonBrowse.TabIndex = 3;
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// labelSeparator
			// 
			this.labelSeparator.AutoSize = true;
			this.labelSeparator.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSeparator.Location = new System.Drawing.Point(16, 96);
			this.labelSeparator.Name = "labelSeparator";
			this.labelSeparator.Size = new System.Drawing.Size(76, 17);
			this.labelSeparator.TabIndex = 4;
			this.labelSeparator.Text = "labelSeparator";
			// 
			// comboBoxSeparators
			// 
			this.comboBoxSeparators.Location = new System.Drawing.Point(16, 112);
			this.comboBoxSeparators.Name = "comboBoxSeparators";
			this.comboBoxSeparators.Size = new System.Drawing.Size(56, 21);
			this.comboBoxSeparators.TabIndex = 5;
			this.comboBoxSeparators.SelectedIndexChanged += new System.EventHandler(this.comboBoxSeparators_SelectedIndexChanged);
			// 
			// ExportDatapoolPageControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.labelSeparator,
																		  this.comboBoxSeparators,
																		  this.buttonBrowse,
																		  this.textBoxCSVFile,
																		  this.labelFile,
																		  this.labelExportDatapoolFile});
			this.Name = "ExportDatapoolPageControl";
			this.Size = new System.Drawing.Size(584, 296);
			this.ResumeLayout(false);

		}

		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			SaveFileDialog saveDlg = new SaveFileDialog();
			saveDlg.Filter = "csv files (*.csv)|*.csv";
			saveDlg.Title = "Export";

			if (saveDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// Setting the text raises TextChanged, which clears bFromBrowse, so the flag must
				// be set after this assignment.
				exportFile = textBoxCSVFile.Text = saveDlg.FileName;
				bFromBrowse = true;
			}
			ValidatePage();
		}

		private void textBoxCSVFile_TextChanged(object sender, System.EventArgs e)
		{
		
			exportFile = textBoxCSVFile.Text;
			ValidatePage();
			page.SetPageComplete(bPageComplete);
			// Any edit of the path marks the value as typed rather than browsed.
			bFromBrowse = false;
			this.textBoxCSVFile.Focus();
		}

		private void ValidatePage()
		{
			exportFile = textBoxCSVFile.Text;
			// Only emptiness is checked; the path itself is not validated here.
			if(exportFile.Length != 0)
				bPageComplete = true;
			else
				bPageComplete = false;
		}

		public bool IsPageComplete()
		{
			ValidatePage();
			return bPageComplete;
		}

		public string GetExportFile()
		{
			// A path with no suffix gets .csv, so out becomes out.csv; the field keeps the suffix,
			// so later calls do not add it twice.
			if(FileManager.GetFileSuffix(exportFile).Length == 0)
			{
				exportFile += ".csv";
			}
			return exportFile;
		}

		private void comboBoxSeparators_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			separator = comboBoxSeparators.Text;
		}

		public string GetSeparator()
		{
			// Compared with the same localized labels used for the combo items; any other choice
			// is returned as shown.
			if(separator.Equals(Message.Fmt("vs.csv.separator.space")))
			{
				separator = " ";
			}else if(separator.Equals(Message.Fmt("vs.csv.separator.tab")))
			{
				separator = "\t";
			}
			
			return separator;
		}

		public bool IsFromBrowse()
		{
			return bFromBrowse;
		}


	}
}
