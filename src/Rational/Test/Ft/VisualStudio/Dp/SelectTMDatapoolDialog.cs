/*
 * Shows a modal dialog that lists the .csv files in the project's datapool directory and returns
 * the full path of the one the user picks. AskForDatafileName reads the directory through a
 * private IEnumerator, fills the list view, then blocks in ShowDialog until OK, Cancel or a
 * double-click ends it. The selected item's text is then joined to the directory path. Mouse-up
 * keeps OK enabled only while an item is selected, and F1 or the Help button opens a help topic.
 */
using System;
using System.Drawing;
using System.Collections;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using Eclipse.Hyades.Edit.Datapool;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Services;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Dp
{
	/// <summary>
	/// Summary description for SelectTMDatapoolDialog.
	/// </summary>
	internal class SelectTMDatapoolDialog : Form
	{
		private System.Windows.Forms.Label labelSelectDatapool;
		private System.Windows.Forms.ListView listViewDatafiles;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonHelp;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SelectTMDatapoolDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Captions come from message keys and must be set after InitializeComponent, which
			// creates the controls these lines write to.
			this.Text = Message.Fmt("vs.selecttmdatapooldialog.selectadatapool");
			this.labelSelectDatapool.Text = Message.Fmt("vs.selecttmdatapooldialog.label");
			this.buttonOK.Text = Message.Fmt("vs.selecttmdatapooldialog.ok");
			this.buttonCancel.Text = Message.Fmt("vs.selecttmdatapooldialog.cancel");
			this.buttonHelp.Text = Message.Fmt("vs.selecttmdatapooldialog.help");
		}
	
		/// <summary>
		/// Takes a snapshot, at construction, of the names of the directory's files whose extension
		/// is .csv in any case, so later changes to the directory are not seen.
		/// </summary>
		class CSVEnumerator : IEnumerator
		{
			private ArrayList cache;
			private string fileExt = "." + FileManager.GetFileSuffix(6).ToLower();

			public CSVEnumerator( DirectoryInfo dir )
			{
				cache = new ArrayList(64);
		
				// Scan directory for file extensions, update cache.
				FileInfo[]  files = dir.GetFiles();
				if( files != null )
					for( int i = 0, length = files.Length; i < length ; i++ )
					{
						FileInfo f = files[i];
						// Extension includes the dot and is lowered, so "Data.CSV" matches while
						// "data.csvx" does not.
						if( f.Extension.ToLower() == ".csv" )
							cache.Add( f.Name );
					}
			}

			/// <summary>
			/// -1 means before the first name, so MoveNext must be called before Current is read.
			/// </summary>
			int iCurrent = -1;
			public bool MoveNext()
			{
				this.iCurrent++;
				// With three names, MoveNext returns true for indexes 0, 1 and 2, and false once
				// iCurrent reaches 3.
				return ( this.iCurrent < this.cache.Count )? true: false;
			}

			public void Reset()
			{
				this.iCurrent = -1;
			}

			public object Current
			{
				get
				{
					// Reading Current before MoveNext or past the end resets the position and then
					// throws.
					if( this.cache.Count > 0 && this.iCurrent != -1 && this.iCurrent < this.cache.Count )
					{
						return this.cache[iCurrent];
					}
					else
					{
						this.Reset();
						throw new InvalidOperationException();
					}
				}
			}
		}

		public string AskForDatafileName(TestManager tm)
		{
			string datapoolPath = tm.getProjectDatapoolPath();
			string str = "";

			DirectoryInfo dir = new DirectoryInfo(datapoolPath);
			// A missing directory skips the dialog entirely and returns the empty string.
			if (dir.Exists)
			{				
				IEnumerator files = new CSVEnumerator(dir);
				this.listViewDatafiles.View = View.List;
				this.listViewDatafiles.LabelEdit = false; 
				this.listViewDatafiles.AllowColumnReorder = false; 
				this.listViewDatafiles.CheckBoxes = false; 
				this.listViewDatafiles.FullRowSelect = true;
				this.listViewDatafiles.GridLines=false;

				listViewDatafiles.Clear();
				if (files != null) 
				{					
					files.Reset();
					while (files.MoveNext())
					{
                        ListViewItem lvi = new ListViewItem((string)files.Current, 0);
						listViewDatafiles.Items.Add(lvi);
						// Each item is marked selected as it is added, so the list opens with a
						// selection and OK can be pressed without a click.
						lvi.Selected = true; 
					}
				}
				// The OK button's DialogResult and the double-click handler both yield OK here,
				// while Cancel leaves str empty.
				if (this.ShowDialog() == DialogResult.OK)
				{
					System.Windows.Forms.ListView.SelectedListViewItemCollection
						sic = listViewDatafiles.SelectedItems;
					if (sic.Count != 0)
					{
						ListViewItem current = sic[0];
                        // Only the first selected item counts; for example, directory "dp" and
                        // item "a.csv" give "dp\a.csv".
                        str = datapoolPath + "\\" + current.Text;
					}
				}
			}
			return str;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listViewDatafiles = new System.Windows.Forms.ListView();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.labelSelectDatapool = new System.Windows.Forms.Label();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listViewDatafiles
			// 
			this.listViewDatafiles.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.listViewDatafiles.HideSelection = false;
			this.listViewDatafiles.Location = new System.Drawing.Point(8, 40);
			this.listViewDatafiles.MultiSelect = false;
			this.listViewDatafiles.Name = "listViewDatafiles";
			this.listViewDatafiles.Size = new System.Drawing.Size(272, 232);
			this.listViewDatafiles.TabIndex = 2;
			this.listViewDatafiles.View = System.Windows.Forms.View.List;
			this.listViewDatafiles.DoubleClick += new System.EventHandler(this.listViewDatafiles_DoubleClick);
			this.listViewDatafiles.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listViewDatafiles_MouseUp);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonOK.Location = new System.Drawing.Point(48, 288);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(72, 24);
			this.buttonOK.TabIndex = 3;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonCancel.Location = new System.Drawing.Point(128, 288);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(72, 24);
			this.buttonCancel.TabIndex = 4;
			// 
			// labelSelectDatapool
			// 
			this.labelSelectDatapool.Location = new System.Drawing.Point(16, 16);
			this.labelSelectDatapool.Name = "labelSelectDatapool";
			this.labelSelectDatapool.Size = new System.Drawing.Size(224, 16);
			this.labelSelectDatapool.TabIndex = 1;
			// 
			// buttonHelp
			// 
			this.buttonHelp.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonHelp.Location = new System.Drawing.Point(208, 288);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(72, 24);
			this.buttonHelp.TabIndex = 6;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// SelectTMDatapoolDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(292, 319);
			this.ControlBox = false;
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.labelSelectDatapool);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.listViewDatafiles);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectTMDatapoolDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SelectTMDatapoolDialog_KeyUp);
			this.ResumeLayout(false);

		}
		#endregion

		private void listViewDatafiles_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			System.Windows.Forms.ListView.SelectedListViewItemCollection
				sic = listViewDatafiles.SelectedItems;
			// A click that clears the selection disables OK, so the dialog cannot be accepted with
			// nothing chosen.
			if (sic.Count > 0)
			{
				System.Windows.Forms.ListViewItem current = sic[0];
				this.buttonOK.Enabled = true;
			}
			else
			{
				this.buttonOK.Enabled = false;
			}
		}

		private void listViewDatafiles_DoubleClick(object sender, System.EventArgs e)
		{
			System.Windows.Forms.ListView.SelectedListViewItemCollection
				sic = listViewDatafiles.SelectedItems;
			if (sic.Count > 0)
			{
				System.Windows.Forms.ListViewItem current = sic[0];
				// Setting DialogResult before Close makes ShowDialog in AskForDatafileName return
				// OK, just as pressing OK does.
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{			
			PerformHelp();
		}

		private void SelectTMDatapoolDialog_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F1)
			  PerformHelp();
		}
	
		private void PerformHelp()
		{
			// The Help button and F1 both open this same topic through the IDE.
			rational_ide.GetIDE().OpenHelp("SelectDatapoolDB.htm");
		}

	}
}
