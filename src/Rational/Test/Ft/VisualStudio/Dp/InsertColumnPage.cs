namespace Rational.Test.Ft.VisualStudio.Dp
{
	using System;
	using Eclipse.Hyades.Edit.Datapool;
	using Rational.Test.Ft.Datapool.Access;
	using Rational.Test.Ft.Ui.WizardDialog;
	using Rational.Test.Ft.Util;
	using Rational.Test.Ft.VisualStudio.Dialogs;

	/// <summary>
	/// <p><b>INTENT:</b>  Obtains the user's specifications for a new
	/// datapool column. The information specified is:  column name, type,
	/// and location.
	/// </p>
	/// </summary>
	///
	/// <seealso cref="InsertColumnWizard"/>
	///
	internal class InsertColumnPage : WizardPage
	{


		private InsertColumnPageControl pageControl = null;
		private string columnName = null;
		private int columnType = -1;
		private IDatapool datapool = null;
		private bool isVisible = false;
        

		/// <summary>
		/// Constructor. Allocates a new instance of this object.
		/// </summary>
		///
		/// <param name="datapool">
		/// The datapool to insert this column into.
		/// </param>
		///
		public InsertColumnPage(IDatapool datapool)
		{
			this.datapool = datapool;
			pageControl = new InsertColumnPageControl(this);
			SetControl(pageControl);
		}


		/// <summary>
		/// Called by page control to change the visibility of the page. If visible,
		/// then the image will inherited from the image supplied by the wizard.
		/// </summary>
		///
		public override void SetVisible(bool visible)
		{
			isVisible = visible;
			if (visible)
			{
				pageControl.SuspendLayout();

				// The image index is passed straight through; the page does not check it against
				// the wizard's image list.
				SetImage(4);

				SetTitle(Message.Fmt("vs.insertcolumnpage.title"));
				SetDescription(Message.Fmt("vs.insertcolumnpage.desc"));

				pageControl.labelColumnName.Text = Message.Fmt("vs.insertcolumnname.label");
				pageControl.labelColumnType.Text = Message.Fmt("vs.insertcolumntype.label");
				pageControl.labelInsert.Text = Message.Fmt("vs.insert.label");

				// SetValues only fetches the wizard's container and discards it, so nothing here
				// changes the page control.
				SetValues();
				// Completeness is recomputed each time the page is shown, so a name typed earlier
				// keeps Finish enabled.
				bool complete = pageControl.IsPageComplete();
				SetPageComplete(complete);
			}
		}


		/// <summary>
		/// Called when the help button is pressed.  Opens online help.
		/// </summary>
		///
		public override void PerformHelp()
		{
			rational_ide.GetIDE().OpenHelp("insertcolumnpage.htm");
		}


		private void SetValues()
		{
			InsertColumnWizard wizard = (InsertColumnWizard) GetWizard();
			wizard.GetContainer();
		}


		public void ValidatePage()
		{
			bool bPageComplete = false;

			// Clear any earlier message first so a now valid name does not leave a stale error
			// showing.
			SetErrorMessage(null);

			string name = pageControl.GetColumnName();
			// Empty and duplicate names each show an error and leave the page incomplete; only a
			// new, non-empty name completes it.
			if (name.Equals(""))
			{
				new UIMessage().ShowError(Message.Fmt("vs.insertcolpage.emptyname"));
			}
			else if (datapool.GetVariableIndex(name) != -1)
			{
				new UIMessage().ShowError(Message.Fmt("vs.insertcolpage.duplicatename"));
			}
			else
			{
				bPageComplete = true;
			}

			SetPageComplete(bPageComplete);
		}

        public void Insert()
		{
			// The location is read before the column is built, from the header and before/after
			// choices still on the control.
			int nColumn = GetLocation();

			IDatapoolVariable column = null;
                column = datapool.ConstructVariable();
			column.SetName(GetColumnName());

			// An index equal to the column count means "after the last column", and -1 (no
			// header selected) means no place at all; InsertVariable is asked to handle neither,
			// so both append instead.
			if (nColumn >= 0 && nColumn < datapool.GetVariableCount())
			{
				datapool.InsertVariable(column,nColumn);
			}
			else
			{
				datapool.AppendVariable(column);
			}
		}


		/// <summary>
		/// Returns the name of the column to insert.
		/// </summary>
		///
		public string GetColumnName()
		{
			// The name is read fresh from the control each time and cached in the field.
			columnName = pageControl.GetColumnName();
			return columnName;
		}


		/// <summary>
		/// Returns the number of the type of column to insert
		/// (DP_STRING or DP_INTEGER).
		/// </summary>
		///
		public int GetColumnType()
		{
			string dpType = pageControl.GetColumnType();
			columnType = DatapoolAccess.GetTypeIndex(dpType);
			return columnType;
		}

		/// <summary>
		/// Returns the number of the location in which to insert the
		/// new column.
		/// </summary>
		///
		public int GetLocation()
		{
			// the nLocation is either inserted before or after the selected column number
			// we need to determine which one, then adjust the nLocation
			string strCol = pageControl.GetHeaderName();
			// With no header selected (an empty datapool) the result stays -1.
			int nLocation = -1;

			if (strCol.Length != 0)
			{
				// Example: with columns A, B, C and header B, this gives 1; "before" returns 1 and
				// "after" returns 2.
				nLocation = datapool.GetVariableIndex(strCol);
				if (nLocation == -1)
				{
					// should never get this situation if the box is limited to the headers
					return 0;
				}

				// if true, insert before column, if false insert after column
				if (pageControl.GetLocation() == false)
				{
					// insert before specified column
					return nLocation;
				}
				else
				{
					// insert after specified column
					++nLocation;
				}
			}

			return nLocation;

		}
        /// <summary>
        /// Returns the Test Datapool that was sent into this object
        /// on construction.
        /// </summary>
        ///
        public IDatapool GetDatapool()
		{
			return datapool;
		}


	} // InsertColumnPage
}
