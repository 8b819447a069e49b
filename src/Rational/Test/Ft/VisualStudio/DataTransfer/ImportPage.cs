/*
 * Wizard for importing a data transfer file into a datastore. ImportPage restores the last path
 * from the preference store on its first showing and revalidates that path whenever the text box
 * changes or a file is browsed. Validation checks that the path is not empty, is not a folder,
 * exists, opens for reading and is accepted by the datastore's client. ImportWizard pairs this
 * page with an overwrite page. On finish it saves the path, removes or checks out the selected
 * existing assets, imports the chosen files through the client and refreshes them in the IDE.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Rational.Test.Ft.Ui.WizardDialog;
using Rational.Test.Ft.VisualStudio;
using Rational.Test.Ft.VisualStudio.Dialogs;
using Rational.Test.Ft.Application;
using Rational.Test.Ft.Util;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.DataTransfer
{
	/// <summary>
	/// Summary description for ImportPage.
	/// </summary>
	public class ImportPage : WizardPage
	{
		private String datastore;
		private ImportPageControl pageControl;

		private const String DESTINATION_NAME_ID = "Rational.Test.Ft.VisualStudio.DataTransfer.ImportPage.destination";
		/// <summary>
		/// Ensures the stored path is copied into the field only on the first showing, so later
		/// showings keep what the user typed.
		/// </summary>
		private bool fFirstTimeVisible = true;

		public ImportPage(String datastore)
		{
			this.datastore = datastore;
			pageControl = new ImportPageControl(this);
			SetControl(pageControl);
		}

		public override void SetVisible(bool visible)
		{
			if (visible)
			{
				SetImage(7);
				SetTitle(Message.Fmt("vs.importpage.title"));
				SetDescription(Message.Fmt("vs.importpage.description"));
				pageControl.labelSpecifyFileForImport.Text = Message.Fmt("vs.importpage.destination_label");
				pageControl.buttonBrowse.Text = Message.Fmt("vs.importpage.browse");
				pageControl.fileDialogFilterName = Message.Fmt("exportpage.filedialogfiltername");
				// The client for the datastore is fetched on every showing, and the returned value
				// is not used here.
				FtClientManager.GetClient(datastore, false);
				RestorePersistentValues();
			}
		}

		public String GetImportFileName()
		{
			return pageControl.GetImportFileName();
		}

		public override void PerformHelp()
		{
			rational_ide.GetIDE().OpenHelp("ImportProjectItemsPage.htm");
		}

		public void SavePersistentValues()
		{
			PreferenceStore ps = PreferenceStore.GetPreferenceStore();
			ps.SetValue(DESTINATION_NAME_ID, GetImportFileName());
		}

		protected void RestorePersistentValues()
		{
			if (fFirstTimeVisible)
			{
				PreferenceStore ps = PreferenceStore.GetPreferenceStore();
				pageControl.importNameField.Text = ps.GetString(DESTINATION_NAME_ID);
				fFirstTimeVisible = false;
			}
			ValidatePage();
		}

		public bool ValidatePage()
		{
			// Validates the trimmed text, so surrounding blanks never make a path invalid.
			return IsImportFileValid(pageControl.importNameField.Text.Trim());
		}

		protected bool IsImportFileValid(String importFile)
		{
			// Clears any earlier error first. Only the empty-path case below calls
			// SetPageComplete(false); the other failures set an error message and return false.
			SetErrorMessage(null);
			if (importFile.Equals(""))
			{
				pageControl.importNameField.Focus();
				SetPageComplete(false);
				return false;
			}

			// a directory is considered invalid
			if (Directory.Exists(importFile))
			{
				SetErrorMessage(Message.Fmt("importpage.import_file_notbe_directory"));
				pageControl.importNameField.Focus();
				return false;
			}

			// a non-existing file is considered invalid
			if (!File.Exists(importFile))
			{
				SetErrorMessage(Message.Fmt("importpage.import_file_not_exist"));
				pageControl.importNameField.Focus();
				return false;
			}

			try
			{
				// The file is opened only to prove it is readable and is closed again by the using
				// block. A failure to open it is shown in the error dialog below.
				using (FileStream fin = new FileStream(importFile, FileMode.Open, FileAccess.Read))
				{
					if (fin.CanRead == false)
					{
						SetErrorMessage(Message.Fmt("importpage.import_file_cannot_read"));
						pageControl.importNameField.Focus();
						return false;
					}
				}
			}
			catch (Exception e)
			{
				new UIMessage().ShowThrowableAsErrorDetail(Message.Fmt("importpage.import_file_open_failed"), e);
				return false;
			}

			bool result = true;

			try
			{
				// After the file system checks pass, the datastore's client judges whether the
				// content is a valid transfer file.
				if (FtClientManager.GetClient(datastore, false).ValidateDataTransferFile(importFile) == false)
				{
					SetErrorMessage(Message.Fmt("importpage.import_file_invalid"));
					pageControl.importNameField.Focus();
					result = false;
				}
			}
			catch (Exception e)
			{
				new UIMessage().ShowThrowableAsErrorDetail(Message.Fmt("importpage.import_file_open_failed"), e);
				return false;
			}

			return result;
		}

		public override bool CanFlipToNextPage()
		{
			String tempDir = GetImportFileName();
			// True when the client finds at least one matching file in the datastore, meaning the
			// overwrite page has something to show.
			String[] files = FtClientManager.GetClient(datastore, false).GetMatchingDataTransferFiles(datastore, tempDir);
			if (files != null && files.Length > 0)
			{
				return true;
			}

			return false;
		}
	}

	public class ImportPageControl : System.Windows.Forms.UserControl
	{
		public Button buttonBrowse;
		public Label labelSpecifyFileForImport;
		public TextBox importNameField;
		public Label errorLabel;

		public String fileDialogFilterName;

		private String importFileName;
		private ImportPage page;
		public ImportPageControl(ImportPage page) : base()
		{
			InitializeComponent();
			this.page = page;
		}

		private void InitializeComponent()
		{
			this.labelSpecifyFileForImport = new System.Windows.Forms.Label();
			this.importNameField = new System.Windows.Forms.TextBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelSpecifyFileForImport
			// 
			this.labelSpecifyFileForImport.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSpecifyFileForImport.Location = new System.Drawing.Point(8, 8);
			this.labelSpecifyFileForImport.Name = "labelSpecifyFileForImport";
			this.labelSpecifyFileForImport.Size = new System.Drawing.Size(512, 16);
			this.labelSpecifyFileForImport.TabIndex = 2;
			this.labelSpecifyFileForImport.Text = "labelSpecifyFileForImport";
			// 
			// importNameField
			// 
			this.importNameField.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.importNameField.Location = new System.Drawing.Point(8, 32);
			this.importNameField.Name = "importNameField";
			this.importNameField.Size = new System.Drawing.Size(392, 21);
			this.importNameField.TabIndex = 3;
			this.importNameField.Text = "";
			this.importNameField.TextChanged += new System.EventHandler(this.textBoxSpecifyFileForImport_TextChanged);
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonBrowse.Location = new System.Drawing.Point(424, 24);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(88, 32);
			this.buttonBrowse.TabIndex = 4;
			this.buttonBrowse.Text = "buttonBrowse";
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// ImportPageControl
			// 
			this.Controls.Add(this.buttonBrowse);
			this.Controls.Add(this.importNameField);
			this.Controls.Add(this.labelSpecifyFileForImport);
			this.Name = "ImportPageControl";
			this.Size = new System.Drawing.Size(536, 256);
			this.ResumeLayout(false);

		}

		private void textBoxSpecifyFileForImport_TextChanged(object sender, EventArgs e)
		{
			// Keeps importFileName in step with the text box, because GetImportFileName reads the
			// field and not the control.
			importFileName = importNameField.Text;
			page.ValidatePage();
		}

		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			OpenFileDialog fd = new OpenFileDialog();
			// The dialog lists only files with the .rftvdtr extension, labelled with the localized
			// filter name that ImportPage supplies.
			fd.Filter = this.fileDialogFilterName + " (*.rftvdtr)|*.rftvdtr";
			fd.FilterIndex = 1;
			fd.RestoreDirectory = true;

			if (fd.ShowDialog() == DialogResult.OK)
			{
				importNameField.Text = fd.FileName;
				importFileName = importNameField.Text; // force update if text unchanged--but, say, insertion point moved
				page.ValidatePage();
			}
		}

		public String GetImportFileName()
		{
			// The field is null until the text first changes or a file is browsed, so an empty
			// string is returned instead.
			if (importFileName == null)
			{
				importFileName = "";
			}
			return importFileName.Trim();
		}
	}

	public class ImportWizard : Wizard
	{
		private ImportPage mainPage;
		private ImportOverwritePage importOverwritePage;
		private String datastore;

		public ImportWizard(String datastore) : base()
		{
			this.datastore = datastore;
		}

		public override void AddPages()
		{
			mainPage = new ImportPage(datastore);
			AddPage(mainPage);
			// The overwrite page is given the main page so that it can read the chosen import
			// file.
			importOverwritePage = new ImportOverwritePage(datastore, mainPage);
			AddPage(importOverwritePage);
		}

		public override bool PerformFinish()
		{
			// The operation is marked started before the path is saved, and both the failure and
			// success paths below mark it completed.
			rational_ide.GetIDE().SetOperationStarted();
			mainPage.SavePersistentValues();
			String importFile = mainPage.GetImportFileName();
			String[] files = importOverwritePage.GetSelectedFilesArray();
			ArrayList selectionList = importOverwritePage.GetSelectionList();
			// Existing assets the user selected are handled before the import so that the imported
			// files can replace them.
			if (selectionList.Count != 0)
			{
				CheckOutSelectedAssets(selectionList);
			}
			try
			{
				FtClientManager.GetClient(datastore, false).ImportFiles(importFile, datastore, files);
			}
			catch (Exception e)
			{
				rational_ide.GetIDE().SetOperationCompleted();
				new UIMessage().ShowThrowableAsErrorDetail(Message.Fmt("vs.importwizard.operation_failed"), e);

				// return false so we can handle the exception in our method above instead of in the caller
				return false;
			}
			rational_ide.GetIDE().SetOperationCompleted();
			rational_ide.GetIDE().Refresh(files);

			return true;
		}

		private void CheckOutSelectedAssets(ArrayList selectionList)
		{
			Rational.Test.Ft.Script.Impl.DatastoreDefinition dataStoreDef = Rational.Test.Ft.Script.Impl.DatastoreDefinition.Get(datastore);
			foreach (FileInfo item in (FileInfo[])(selectionList.ToArray(typeof(FileInfo))))
			{
				if (dataStoreDef.IsScript(item))
				{
					// Derives a dotted test name from the path relative to the datastore. With
					// datastore C:\ds and item C:\ds\pkg\S1.cs: "\pkg\S1.cs", then without the
					// extension "\pkg\S1", then ".pkg.S1" after the replace, and finally "pkg.S1"
					// after trimming the dots. This assumes the item's path begins with the
					// datastore string.
					String testName = item.FullName.Substring(datastore.Length);
					testName = testName.Substring(0, testName.Length - item.Extension.Length).Replace("\\", ".").Trim(new char[] { '.' });
					Rational.Test.Ft.Cm.CMScriptTransaction cmScriptTransaction = new Rational.Test.Ft.Cm.CMScriptTransaction(Rational.Test.Ft.Script.Impl.ScriptDefinition.Load(datastore, testName));
					// Existing scripts are removed from source control with REMOVE_KEEP rather
					// than checked out.
					cmScriptTransaction.Remove(Rational.Test.Ft.Cm.CMBaseTransaction.REMOVE_KEEP);
				}else if (ImportOverwritePage.IsInLogStore(item.FullName, datastore)) {
					try {
						// For a log-store item, every file in its folder is checked out. A failure
						// shows an error and the loop moves on to the next selected item.
						foreach (FileInfo f in item.Directory.GetFiles()) {
							new Rational.Test.Ft.Cm.CMFileTransaction(f.FullName).CheckoutIfNecessary("", false, false);
						}
					}catch (System.Exception e) {
						new UIMessage().ShowThrowableAsError(e);
					}
				}
				else
				{
					new Rational.Test.Ft.Cm.CMFileTransaction(item.FullName).CheckoutIfNecessary("", false, false);
				}
			}
		}

		public override bool CanFinish()
		{
			bool value = base.CanFinish();
			// onOverwritePage is true when the overwrite page is not visible. In that case Finish
			// is allowed only when CanFlipToNextPage finds no matching files to review.
			bool onOverwritePage = !importOverwritePage.IsVisible();
			if (value && onOverwritePage) {
				return !mainPage.CanFlipToNextPage();
			}
			return value;
		}
	}
}
