namespace Rational.Test.Ft.VisualStudio.Dp
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using Eclipse.Hyades.Execution.Runtime.Datapool;
	using Rational.Test.Ft.Application;
	using Rational.Test.Ft.Datapool.Access;
	using Rational.Test.Ft.VisualStudio.Dialogs;
	using Rational.Test.Ft.Util;


	/// <summary>
	/// <p><b>INTENT:</b>  Collects the user's response for column name, type, and location.
	/// The name of the column is entered in a text box.  The column type is
	/// chosen from a list of available column types, and the location is
	/// chosen from a list of existing column headers.
	/// </p>
	/// </summary>
	///
	/// <seealso cref="InsertColumnPage"/>
	///
	internal class InsertColumnPageControl : UserControl
	{
		// container class...
		private InsertColumnPage page = null;

		// controls...
		//
        public System.Windows.Forms.ImageList imageAssets;
		public Label labelColumnName;
		private TextBox textBoxColumnName;
		public Label labelColumnType;
		private ComboBox comboBoxColumnType;
		public Label labelInsert;
		private ComboBox comboBoxInsertLoc;
		private ComboBox comboBoxColumnHeader;

		private System.ComponentModel.IContainer components;

		// private data...
		//
		private IDatapool datapool = null;
		/// <summary>
		/// Shared loop counter reused by both constructor loops.
		/// </summary>
		private int nColCount;
		private int i;
		private ArrayList list = new ArrayList();
		private bool bPageComplete = false;

		// user defined attributes...
		//
		private string columnHeader = null;
		private string columnType = null;
		private string insertLoc = null;
		private string columnName = null;


		/// <summary>
		/// Constructor. Allocates a new instance of this object.
		/// </summary>
		///
		/// <param name="page">
		/// The container page that launched this control.
		/// </param>
		///
		public InsertColumnPageControl(InsertColumnPage page)
		{
			InitializeComponent();

			// save connecting objects...
			//
			this.page = page;

			// get localized display strings...
			//
			i = 0;
			// Type texts are read by index until an empty string marks the end of the list.
			string strText;
			do
			{
				strText = DatapoolAccess.GetTypeText(i);

				// if no more strings, item length is zero
				if (strText.Length != 0)
				{
					// The empty end marker is never added as an item.
					comboBoxColumnType.Items.Add(strText);
				}

				// set the first item in the list to be the default
				if (i == 0)
				{
					// use default in list at this time...
					comboBoxColumnType.SelectedIndex = 0;
					// The first type becomes the default so GetColumnType returns a value even if
					// the user never changes the selection.
					columnType = strText;
					comboBoxColumnType.SelectedText = strText;
				}

				++i;
			}
			while (strText.Length != 0);

			// Before is added first and selected, so the default placement is before the chosen
			// column.
			strText = Rational.Test.Ft.Util.Message.Fmt("insertcolumn.before");
			comboBoxInsertLoc.Items.Add(strText);
			comboBoxInsertLoc.SelectedIndex = 0;
			// GetLocation compares this stored text with the localized "before" string, so both
			// must come from the same message key.
			insertLoc = strText;
			comboBoxInsertLoc.SelectedText = strText;

			strText = Rational.Test.Ft.Util.Message.Fmt("insertcolumn.after");
			comboBoxInsertLoc.Items.Add(strText);

			datapool = page.GetDatapool();
			// Without a datapool the header list stays empty and GetHeaderName returns null.
			if (datapool != null)
			{
				nColCount = datapool.GetVariableCount();


				// iterate over all of the database columns...
				//
				for (i = 0; i < nColCount; ++i)
				{
					string	strName = datapool.GetVariable(i).GetName();
					comboBoxColumnHeader.Items.Add(strName);

					// set the first item of the combo to be the default
					if (i == 0)
					{
						// our first choice
						comboBoxColumnHeader.SelectedIndex = 0;
						// The first column is the default anchor, so GetHeaderName is set without
						// any user action.
						columnHeader = strName;
						comboBoxColumnHeader.SelectedText = strName;
					}
				}
			}
		}


		/// <summary>
		/// Required method for visual designer support - do not modify
		/// the contents of this method in the code editor.
		/// </summary>
		///
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.imageAssets = new System.Windows.Forms.ImageList(this.components);
            this.labelColumnName = new System.Windows.Forms.Label();
            this.textBoxColumnName = new System.Windows.Forms.TextBox();
            this.labelColumnType = new System.Windows.Forms.Label();
            this.comboBoxColumnType = new System.Windows.Forms.ComboBox();
            this.labelInsert = new System.Windows.Forms.Label();
            this.comboBoxInsertLoc = new System.Windows.Forms.ComboBox();
            this.comboBoxColumnHeader = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // imageAssets
            // 
            this.imageAssets.ImageSize = new System.Drawing.Size(16, 16);
            this.imageAssets.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // labelColumnName
            // 
            this.labelColumnName.Location = new System.Drawing.Point(56, 16);
            this.labelColumnName.Name = "labelColumnName";
            this.labelColumnName.Size = new System.Drawing.Size(80, 23);
            this.labelColumnName.TabIndex = 0;
            // 
            // textBoxColumnName
            // 
            this.textBoxColumnName.Location = new System.Drawing.Point(136, 16);
            this.textBoxColumnName.Name = "textBoxColumnName";
            this.textBoxColumnName.Size = new System.Drawing.Size(312, 20);
            this.textBoxColumnName.TabIndex = 1;
            this.textBoxColumnName.Text = "";
            this.textBoxColumnName.TextChanged += new System.EventHandler(this.textBoxColumnName_TextChanged);
            // 
            // labelColumnType
            // 
            this.labelColumnType.Location = new System.Drawing.Point(56, 72);
            this.labelColumnType.Name = "labelColumnType";
            this.labelColumnType.Size = new System.Drawing.Size(80, 23);
            this.labelColumnType.TabIndex = 2;
            // 
            // comboBoxColumnType
            // 
            this.comboBoxColumnType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxColumnType.Location = new System.Drawing.Point(136, 72);
            this.comboBoxColumnType.Name = "comboBoxColumnType";
            this.comboBoxColumnType.Size = new System.Drawing.Size(312, 21);
            this.comboBoxColumnType.TabIndex = 3;
            this.comboBoxColumnType.SelectedIndexChanged += new System.EventHandler(this.comboBoxColumnType_SelectedIndexChanged);
            // 
            // labelInsert
            // 
            this.labelInsert.Location = new System.Drawing.Point(56, 128);
            this.labelInsert.Name = "labelInsert";
            this.labelInsert.Size = new System.Drawing.Size(80, 23);
            this.labelInsert.TabIndex = 4;
            // 
            // comboBoxInsertLoc
            // 
            this.comboBoxInsertLoc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInsertLoc.Location = new System.Drawing.Point(136, 128);
            this.comboBoxInsertLoc.Name = "comboBoxInsertLoc";
            this.comboBoxInsertLoc.Size = new System.Drawing.Size(64, 21);
            this.comboBoxInsertLoc.TabIndex = 5;
            this.comboBoxInsertLoc.SelectedIndexChanged += new System.EventHandler(this.comboBoxInsertLoc_SelectedIndexChanged);
            // 
            // comboBoxColumnHeader
            // 
            this.comboBoxColumnHeader.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxColumnHeader.Location = new System.Drawing.Point(208, 128);
            this.comboBoxColumnHeader.Name = "comboBoxColumnHeader";
            this.comboBoxColumnHeader.Size = new System.Drawing.Size(240, 21);
            this.comboBoxColumnHeader.TabIndex = 6;
            this.comboBoxColumnHeader.SelectedIndexChanged += new System.EventHandler(this.comboBoxColumnHeader_SelectedIndexChanged);
            // 
            // InsertColumnPageControl
            // 
            this.Controls.Add(this.comboBoxColumnHeader);
            this.Controls.Add(this.comboBoxInsertLoc);
            this.Controls.Add(this.labelInsert);
            this.Controls.Add(this.comboBoxColumnType);
            this.Controls.Add(this.labelColumnType);
            this.Controls.Add(this.textBoxColumnName);
            this.Controls.Add(this.labelColumnName);
            this.Name = "InsertColumnPageControl";
            this.Size = new System.Drawing.Size(536, 288);
            this.ResumeLayout(false);

        }


		/// <summary>
		/// Called when the column name text changes. We look at the
		/// text to ensure it isn't empty, we disable the Finish button
		/// until this situation is removed.
		/// </summary>
		///
		private void textBoxColumnName_TextChanged(object sender, System.EventArgs e)
		{
			// Every keystroke revalidates, so Finish turns on only while the name is non-empty.
			ValidatePage();
			page.SetPageComplete(bPageComplete);
			// Focus is put back on the text box so typing is not interrupted by the wizard's
			// button updates.
			textBoxColumnName.Focus();
		}


		/// <summary>
		/// Called when the column type is changed.
		/// </summary>
		///
		private void comboBoxColumnType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			columnType = comboBoxColumnType.Text;
		}


		/// <summary>
		/// Called when the insert location column is changed.
		/// </summary>
		///
		private void comboBoxInsertLoc_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			insertLoc = comboBoxInsertLoc.Text;
		}

		/// <summary>
		/// Called when the header column is changed.
		/// </summary>
		///
		private void comboBoxColumnHeader_SelectedIndexChanged(object sender, EventArgs e)
		{
			columnHeader = comboBoxColumnHeader.Text;
		}


		/// <summary>
		/// Returns the column name that was inputted.
		/// </summary>
		///
		public string GetColumnName()
		{
			return columnName;
		}


		/// <summary>
		/// Returns the type of column selected.
		/// </summary>
		///
		public string GetColumnType()
		{
			return columnType;
		}


		/// <summary>
		/// Returns the column header associated with the insert.
		/// </summary>
		///
		public string GetHeaderName()
		{
			return columnHeader;
		}


		/// <summary>
		/// Returns the selected insert location. The return
		/// value is false for "before" and true for "after."
		/// </summary>
		///
		public bool GetLocation()
		{
			// check for localized stringization...
			string strBefore = Rational.Test.Ft.Util.Message.Fmt("insertcolumn.before");

			// Any text other than the localized "before" string counts as after.
			if(insertLoc.Equals(strBefore))
			{
				return false;
			}
			else
			{
				return true;
			}
		}


		/// <summary>
		/// Helper method to validate the page to see if everything is valid
		/// and enable the finish button in the wizard.
		/// </summary>
		///
		private void ValidatePage()
		{
			// Only emptiness is checked here; duplicate names are rejected by the page's own
			// ValidatePage.
			columnName = textBoxColumnName.Text;

			if (columnName.Equals(""))
			{
				bPageComplete = false;
			}
			else
			{
				bPageComplete = true;
			}
		}


		/// <summary>
		/// Determines if this page is complete well enough to enable
		/// the Finish button.
		/// </summary>
		///
		public bool IsPageComplete()
		{
			ValidatePage();
			return bPageComplete;
		}


	} // InsertColumnPageControl
}
