/*
 * Builds a resizable dialog with two lists of items: a checkable list of selected items and a list
 * of details for the chosen item. It also holds a problem label, a hidden mastership button and
 * two hidden hijack radio buttons. Callers fill both lists through GetScriptViewer and
 * GetDetailViewer and call Initialize to reveal the optional controls. Every user action is
 * forwarded to the SelectionItemMgr given to the constructor: a selection change in either list,
 * the hijack choice and the mastership request. When mastership state changes, that manager
 * refreshes both lists and the problem label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rational.Test.Ft.VisualStudio.Cm;

namespace Rational.Test.Ft.VisualStudio.Dialogs
{
	/// <summary>
	/// Summary description for ClearCaseDetailsDialog.
	/// </summary>
	internal class ClearCaseDetailsDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView SelectionListView;
		private System.Windows.Forms.ListView DetailsListView;
		private System.Windows.Forms.Label SelectionElements;
		private System.Windows.Forms.Label DetailsLabel;
		private System.Windows.Forms.Label ProblemLabel;
		private System.Windows.Forms.RadioButton HijackKeepRadioButton;
		private System.Windows.Forms.RadioButton HijackReplaceRadioButton;
		private System.Windows.Forms.Button RequestMastershipButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button CMCancelButton;
		private System.Windows.Forms.ColumnHeader ItemName;
		private System.Windows.Forms.ColumnHeader FileName;
		private System.Windows.Forms.ColumnHeader ProjectPath;
		private System.Windows.Forms.ImageList imageListCMSmall;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader State;
		private System.Windows.Forms.ColumnHeader DetailState;
		private System.Windows.Forms.ColumnHeader ProjectName;
		private System.Windows.Forms.Button buttonHelp;
		/// <summary>
		/// Shared with the caller; every event handler and refresh in this dialog goes through it.
		/// </summary>
		private SelectionItemMgr m_selectionItemMgr;

		public ClearCaseDetailsDialog(SelectionItemMgr selectionItemMgr)
		{
			m_selectionItemMgr = selectionItemMgr;
			// Must run before InitControlText, which sets text on the column headers and controls
			// this method creates.
			InitializeComponent();
			InitControlText();
		}

		public void SetErrorMessage(String sMessage)
		{
			// A null message keeps the current label text; an empty string clears it.
			if (sMessage != null)
			{
				this.ProblemLabel.Text = sMessage;
			}
		}
		
		/// <summary>
		/// Only reveals controls and never hides them, so passing false leaves the designer state,
		/// which is hidden.
		/// </summary>
		public void Initialize(bool bMastership, bool bHijacked)
		{
			this.SuspendLayout();
			if (bMastership)
			{
				this.RequestMastershipButton.Visible = true;
			}

			if (bHijacked)
			{
				this.HijackReplaceRadioButton.Visible = true;
				this.HijackKeepRadioButton.Visible = true;
				// Keeps the manager in step with the Keep radio button, which the designer checks
				// by default and whose handler fires only when that state changes.
				m_selectionItemMgr.SetConvertHijackToCheckout(true);
			}
			// Passing true applies the layout held back while the controls were being shown.
			this.ResumeLayout(true);
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null)
					components.Dispose();
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ClearCaseDetailsDialog));
			this.SelectionListView = new System.Windows.Forms.ListView();
			this.State = new System.Windows.Forms.ColumnHeader();
			this.ItemName = new System.Windows.Forms.ColumnHeader();
			this.ProjectName = new System.Windows.Forms.ColumnHeader();
			this.imageListCMSmall = new System.Windows.Forms.ImageList(this.components);
			this.DetailsListView = new System.Windows.Forms.ListView();
			this.DetailState = new System.Windows.Forms.ColumnHeader();
			this.FileName = new System.Windows.Forms.ColumnHeader();
			this.ProjectPath = new System.Windows.Forms.ColumnHeader();
			this.SelectionElements = new System.Windows.Forms.Label();
			this.DetailsLabel = new System.Windows.Forms.Label();
			this.ProblemLabel = new System.Windows.Forms.Label();
			this.HijackKeepRadioButton = new System.Windows.Forms.RadioButton();
			this.HijackReplaceRadioButton = new System.Windows.Forms.RadioButton();
			this.RequestMastershipButton = new System.Windows.Forms.Button();
			this.OKButton = new System.Windows.Forms.Button();
			this.CMCancelButton = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// SelectionListView
			// 
			this.SelectionListView.Anchor = (System.Windows.Forms.AnchorStyles.Top);
			this.SelectionListView.CheckBoxes = true;
			this.SelectionListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								 this.State,
																								 this.ItemName,
																								 this.ProjectName});
			this.SelectionListView.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.SelectionListView.FullRowSelect = true;
			this.SelectionListView.GridLines = true;
			this.SelectionListView.HideSelection = false;
			this.SelectionListView.Location = new System.Drawing.Point(8, 32);
			this.SelectionListView.MultiSelect = false;
			this.SelectionListView.Name = "SelectionListView";
			this.SelectionListView.Size = new System.Drawing.Size(504, 105);
			this.SelectionListView.SmallImageList = this.imageListCMSmall;
			this.SelectionListView.TabIndex = 0;
			this.SelectionListView.View = System.Windows.Forms.View.Details;
			this.SelectionListView.SelectedIndexChanged += new System.EventHandler(this.SelectedElements_Click);
			// 
			// ItemName
			// 
			this.ItemName.Width = 225;
			// 
			// ProjectName
			// 
			this.ProjectName.Width = 200;
			// 
			// imageListCMSmall
			// 
			this.imageListCMSmall.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageListCMSmall.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListCMSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListCMSmall.ImageStream")));
			this.imageListCMSmall.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// DetailsListView
			// 
			this.DetailsListView.Anchor = (System.Windows.Forms.AnchorStyles.Top);
			this.DetailsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.DetailState,
																							  this.FileName,
																							  this.ProjectPath});
			this.DetailsListView.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DetailsListView.FullRowSelect = true;
			this.DetailsListView.GridLines = true;
			this.DetailsListView.HideSelection = false;
			this.DetailsListView.Location = new System.Drawing.Point(8, 240);
			this.DetailsListView.MultiSelect = false;
			this.DetailsListView.Name = "DetailsListView";
			this.DetailsListView.Size = new System.Drawing.Size(503, 114);
			this.DetailsListView.SmallImageList = this.imageListCMSmall;
			this.DetailsListView.TabIndex = 1;
			this.DetailsListView.View = System.Windows.Forms.View.Details;
			this.DetailsListView.SelectedIndexChanged += new System.EventHandler(this.SelectedDetailElements_Click);
			// 
			// FileName
			// 
			this.FileName.Width = 170;
			// 
			// ProjectPath
			// 
			this.ProjectPath.Width = 240;
			// 
			// SelectionElements
			// 
			this.SelectionElements.Anchor = (System.Windows.Forms.AnchorStyles.Top);
			this.SelectionElements.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.SelectionElements.Location = new System.Drawing.Point(16, 8);
			this.SelectionElements.Name = "SelectionElements";
			this.SelectionElements.Size = new System.Drawing.Size(198, 16);
			this.SelectionElements.TabIndex = 2;
			// 
			// DetailsLabel
			// 
			this.DetailsLabel.Anchor = (System.Windows.Forms.AnchorStyles.Top);
			this.DetailsLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DetailsLabel.Location = new System.Drawing.Point(16, 144);
			this.DetailsLabel.Name = "DetailsLabel";
			this.DetailsLabel.Size = new System.Drawing.Size(504, 18);
			this.DetailsLabel.TabIndex = 3;
			// 
			// ProblemLabel
			// 
			this.ProblemLabel.Anchor = (System.Windows.Forms.AnchorStyles.Top);
			this.ProblemLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ProblemLabel.Location = new System.Drawing.Point(16, 168);
			this.ProblemLabel.Name = "ProblemLabel";
			this.ProblemLabel.Size = new System.Drawing.Size(503, 63);
			this.ProblemLabel.TabIndex = 4;
			// 
			// HijackKeepRadioButton
			// 
			this.HijackKeepRadioButton.Anchor = (System.Windows.Forms.AnchorStyles.Top);
			this.HijackKeepRadioButton.Checked = true;
			this.HijackKeepRadioButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.HijackKeepRadioButton.Location = new System.Drawing.Point(8, 360);
			this.HijackKeepRadioButton.Name = "HijackKeepRadioButton";
			this.HijackKeepRadioButton.Size = new System.Drawing.Size(503, 14);
			this.HijackKeepRadioButton.TabIndex = 5;
			this.HijackKeepRadioButton.TabStop = true;
			this.HijackKeepRadioButton.Visible = false;
			this.HijackKeepRadioButton.CheckedChanged += new System.EventHandler(this.HijackKeepRadioButton_CheckedChanged);
			// 
			// HijackReplaceRadioButton
			// 
			this.HijackReplaceRadioButton.Anchor = (System.Windows.Forms.AnchorStyles.Top);
			this.HijackReplaceRadioButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.HijackReplaceRadioButton.Location = new System.Drawing.Point(8, 381);
			this.HijackReplaceRadioButton.Name = "HijackReplaceRadioButton";
			this.HijackReplaceRadioButton.Size = new System.Drawing.Size(503, 14);
			this.HijackReplaceRadioButton.TabIndex = 6;
			this.HijackReplaceRadioButton.Visible = false;
			// 
			// RequestMastershipButton
			// 
			this.RequestMastershipButton.Anchor = (System.Windows.Forms.AnchorStyles.Top);
			this.RequestMastershipButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.RequestMastershipButton.Location = new System.Drawing.Point(8, 400);
			this.RequestMastershipButton.Name = "RequestMastershipButton";
			this.RequestMastershipButton.Size = new System.Drawing.Size(152, 23);
			this.RequestMastershipButton.TabIndex = 7;
			this.RequestMastershipButton.Visible = false;
			this.RequestMastershipButton.Click += new System.EventHandler(this.RequestMastershipButton_Click);
			// 
			// OKButton
			// 
			this.OKButton.Anchor = (System.Windows.Forms.AnchorStyles.Top);
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.OKButton.Location = new System.Drawing.Point(288, 400);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(73, 23);
			this.OKButton.TabIndex = 8;
			// 
			// CMCancelButton
			// 
			this.CMCancelButton.Anchor = (System.Windows.Forms.AnchorStyles.Top);
			this.CMCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CMCancelButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CMCancelButton.Location = new System.Drawing.Point(368, 400);
			this.CMCancelButton.Name = "CMCancelButton";
			this.CMCancelButton.Size = new System.Drawing.Size(73, 23);
			this.CMCancelButton.TabIndex = 9;
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = (System.Windows.Forms.AnchorStyles.Top);
			this.buttonHelp.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonHelp.Location = new System.Drawing.Point(448, 400);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(73, 23);
			this.buttonHelp.TabIndex = 10;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// ClearCaseDetailsDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(532, 432);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.DetailsLabel);
			this.Controls.Add(this.CMCancelButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.RequestMastershipButton);
			this.Controls.Add(this.HijackReplaceRadioButton);
			this.Controls.Add(this.HijackKeepRadioButton);
			this.Controls.Add(this.ProblemLabel);
			this.Controls.Add(this.SelectionElements);
			this.Controls.Add(this.DetailsListView);
			this.Controls.Add(this.SelectionListView);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(540, 450);
			this.Name = "ClearCaseDetailsDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Resize += new System.EventHandler(this.ClearCaseDetailsDialog_Resize);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ClearCaseDetailsDialog_KeyUp);
			this.ResumeLayout(false);

		}
		#endregion

		private void InitControlText()
		{
			this.State.Text = Util.Message.Fmt("vs.clearcasedetailsdialog.state");
			this.ItemName.Text = Util.Message.Fmt("vs.clearcasedetailsdialog.itemname");
			this.ProjectName.Text = Util.Message.Fmt("vs.clearcasedetailsdialog.projectname");
			this.DetailState.Text = Util.Message.Fmt("vs.clearcasedetailsdialog.detailstate");
			this.FileName.Text = Util.Message.Fmt("vs.clearcasedetailsdialog.filename");
			this.ProjectPath.Text = Util.Message.Fmt("vs.clearcasedetailsdialog.projectpath");
			this.SelectionElements.Text = Util.Message.Fmt("vs.clearcasedetailsdialog.selectedelements");
			this.DetailsLabel.Text = Util.Message.Fmt("vs.clearcasedetailsdialog.itemdetails");
			this.HijackKeepRadioButton.Text = Util.Message.Fmt("vs.clearcasedetailsdialog.converthijacked");
			this.HijackReplaceRadioButton.Text = Util.Message.Fmt("vs.clearcasedetailsdialog.replacehijacked");
			this.RequestMastershipButton.Text = Util.Message.Fmt("vs.clearcasedetailsdialog.requestmastership");
			this.OKButton.Text = Util.Message.Fmt("vs.clearcasedetailsdialog.ok");
			this.CMCancelButton.Text = Util.Message.Fmt("vs.clearcasedetailsdialog.cancel");
			this.buttonHelp.Text = Util.Message.Fmt("vs.clearcasedetailsdialog.help");
			this.Text = Util.Message.Fmt("vs.clearcasedetailsdialog.title");
		}

		public ListView GetDetailViewer()
		{
			return this.DetailsListView;
		}

		public ListView GetScriptViewer()
		{
			return this.SelectionListView;
		}

		/// <summary>
		/// Set by MastershipStateChanged before any thread switch and read afterwards by
		/// MastershipStateChangedEventHandler on the UI thread.
		/// </summary>
		private bool m_bShouldEnableRequestMastership = false;

		public void MastershipStateChangedEventHandler (Object sender, EventArgs e)
		{
			m_selectionItemMgr.RefreshViewer(this.SelectionListView, this.DetailsListView, this.ProblemLabel);
			if (m_bShouldEnableRequestMastership)
				EnableRequestMastershipButton();
		}

		public void MastershipStateChanged(bool bShouldEnableRequestMastership)
		{
			m_bShouldEnableRequestMastership = bShouldEnableRequestMastership;
			// When called from a worker thread, Invoke runs the same refresh synchronously on the
			// thread that owns the controls. The button state travels through the field, not the
			// event arguments.
			if(InvokeRequired)
			{
				EventHandler method = new EventHandler(MastershipStateChangedEventHandler);
				this.Invoke(method);
			}
			else
			{
				m_selectionItemMgr.RefreshViewer(this.SelectionListView, this.DetailsListView, this.ProblemLabel);
				// A false flag does not disable the button; only GrayRequestMastershipButton does
				// that.
				if (m_bShouldEnableRequestMastership)
					EnableRequestMastershipButton();
			}
		}

		public void GrayRequestMastershipButton()
		{
			RequestMastershipButton.Enabled = false;
		}

		public void EnableRequestMastershipButton()
		{
			RequestMastershipButton.Enabled = true;
		}

		private void SelectedElements_Click(object sender, System.EventArgs e)
		{
			ListView listView = (ListView)sender;
			ListView.SelectedListViewItemCollection items = listView.SelectedItems;
			// SelectedIndexChanged also fires when a selection is cleared, which leaves an empty
			// collection. MultiSelect is off, so items[0] is the only selected row.
			if (items.Count > 0)
			{
				m_selectionItemMgr.SelectionChanged(listView, items[0], DetailsLabel, ProblemLabel);
			}
		}

		private void SelectedDetailElements_Click(object sender, System.EventArgs e)
		{
			ListView listView = (ListView)sender;
			ListView.SelectedListViewItemCollection items = listView.SelectedItems;
			if (items.Count > 0)
			{
				m_selectionItemMgr.DetailSelectionChanged(listView, items[0]);
			}
		}

		private void ClearCaseDetailsDialog_Resize(object sender, System.EventArgs e)
		{
			// Keeps a 24-pixel margin, so at the minimum width of 540 each list is 516 wide.
			SelectionListView.Width = this.Width - 24;
			DetailsListView.Width = this.Width - 24;
			// The heights scale with the form height using integer division. At 480 the lists are
			// 106 and 114 high; at the minimum of 450 they are 99 and 106.
			this.SelectionListView.Height = ((this.Height*106)/480);
			this.DetailsListView.Height = ((this.Height*114)/480);
		}

		private void RequestMastershipButton_Click(object sender, System.EventArgs e)
		{
			m_selectionItemMgr.RequestMastership();
		}

		private void HijackKeepRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			// The two radio buttons share the form as parent and so exclude each other. Choosing
			// Replace unchecks Keep, and this handler then passes false.
			m_selectionItemMgr.SetConvertHijackToCheckout(this.HijackKeepRadioButton.Checked);
		}

        private void buttonHelp_Click(object sender, System.EventArgs e)
        {
			PerformHelp();
        }

		private void ClearCaseDetailsDialog_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// The Help button and F1 open the same topic through PerformHelp.
			if(e.KeyCode == Keys.F1)
			{
				PerformHelp();
			}
		}

        public void PerformHelp()
		{
			// Gets the IDE object and asks it to open the named HTML help page.
			rational_ide ide = rational_ide.GetIDE();
			// launch the external html help
			ide.OpenHelp("NT_CC_Details.htm");
		}
	}
}
