/*
 * A modal form for choosing a script's helper base class, either by picking it from a list or by
 * typing its name. AskForBaseClassName fills the list, preselects the current base class, shows
 * the form and returns the text box contents on OK, or the unchanged current base class otherwise.
 * The list and the text box are kept in step by the MouseUp and KeyUp handlers. Typing disables OK
 * unless the text matches a list entry exactly. Help opens from the Help button or from F1.
 */
using System;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.VisualStudio.SuperScript {
  /// <summary>
  /// Summary description for SelectHelperSuperclassDialog.
  /// </summary>
  internal class SelectHelperSuperclassDialog : System.Windows.Forms.Form, Rational.Test.Ft.VisualStudio.Script.IHelperSelector {
    private System.Windows.Forms.ListView listViewClasses;

    private System.Windows.Forms.TextBox textBoxClassName;
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Label labelClassName;
    private System.Windows.Forms.Button buttonHelp;
    private System.Windows.Forms.ImageList imageListSmall;
    private System.ComponentModel.IContainer components;
    
    public SelectHelperSuperclassDialog() {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      Text = Message.Fmt("vs.selecthelpersuperclassdialog.selectalog");

      labelClassName.Text = Message.Fmt("vs.selecthelpersuperclassdialog.label");
      buttonOK.Text = Message.Fmt("vs.selecthelpersuperclassdialog.ok");
      buttonCancel.Text = Message.Fmt("vs.selecthelpersuperclassdialog.cancel");
      buttonHelp.Text = Message.Fmt("vs.selecthelpersuperclassdialog.help");
    }

    public string AskForBaseClassName(string datastore, string language, string currentBaseClass) {
      // normalize the name
      datastore = datastore.TrimEnd(new char[] {'\\'});
      // The datastore path has already had its trailing backslashes trimmed, so "C:\proj\" is
      // looked up as "C:\proj".
      DatastoreDefinition dd = DatastoreDefinition.Get(datastore);
      System.Collections.IEnumerator baseClasses = dd.GetSuperClasses(language);

      listViewClasses.View = System.Windows.Forms.View.List;
      listViewClasses.LabelEdit = false;
      listViewClasses.AllowColumnReorder = false;
      listViewClasses.CheckBoxes = false;
      listViewClasses.FullRowSelect = true;
      listViewClasses.GridLines = false; 
      // Clear removes anything left from an earlier call, so repeated calls on one form do not
      // pile up entries.
      listViewClasses.Clear();

      //  add in the RationalTestScript item. This is always the first item
      System.Windows.Forms.ListViewItem item1 = new System.Windows.Forms.ListViewItem("RationalTestScript", 0);
      // currentBaseClass must not be null, because Equals is called on it here and in the loop.
      if (currentBaseClass.Equals("RationalTestScript")) {
        item1.Selected = true;
      }
      listViewClasses.Items.Add(item1);

      // A null enumerator leaves RationalTestScript as the only choice. Reset rewinds an
      // enumerator that may already have been walked.
      if (baseClasses != null) {
        baseClasses.Reset();
        while (baseClasses.MoveNext()) {
          string s = (string) baseClasses.Current;

          System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(s, 0);
          listViewClasses.Items.Add(item);

          if (currentBaseClass.Equals(s)) {
            item.Selected = true;
          }
        }
      }

      textBoxClassName.Text = currentBaseClass;

      // Pressing Esc or Cancel gives a result other than OK, so the caller gets currentBaseClass
      // back even though the cancel handler empties the text box.
      if (ShowDialog() == System.Windows.Forms.DialogResult.OK) {
        return textBoxClassName.Text;
      }

      return currentBaseClass;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing ) {
        if (components != null) {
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
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SelectHelperSuperclassDialog));
      this.textBoxClassName = new System.Windows.Forms.TextBox();
      this.listViewClasses = new System.Windows.Forms.ListView();
      this.imageListSmall = new System.Windows.Forms.ImageList(this.components);
      this.labelClassName = new System.Windows.Forms.Label();
      this.buttonOK = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.buttonHelp = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // textBoxClassName
      // 
      this.textBoxClassName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.textBoxClassName.Location = new System.Drawing.Point(8, 264);
      this.textBoxClassName.Name = "textBoxClassName";
      this.textBoxClassName.Size = new System.Drawing.Size(272, 21);
      this.textBoxClassName.TabIndex = 0;
      this.textBoxClassName.Text = "";
      this.textBoxClassName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxClassName_KeyUp);
      // 
      // listViewClasses
      // 
      this.listViewClasses.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.listViewClasses.HideSelection = false;
      this.listViewClasses.Location = new System.Drawing.Point(8, 16);
      this.listViewClasses.MultiSelect = false;
      this.listViewClasses.Name = "listViewClasses";
      this.listViewClasses.Size = new System.Drawing.Size(272, 216);
      this.listViewClasses.SmallImageList = this.imageListSmall;
      this.listViewClasses.TabIndex = 1;
      this.listViewClasses.View = System.Windows.Forms.View.List;
      this.listViewClasses.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listViewClasses_MouseUp);
      // 
      // imageListSmall
      // 
      this.imageListSmall.ImageSize = new System.Drawing.Size(16, 16);
      this.imageListSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSmall.ImageStream")));
      this.imageListSmall.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // labelClassName
      // 
      this.labelClassName.AutoSize = true;
      this.labelClassName.Location = new System.Drawing.Point(8, 240);
      this.labelClassName.Name = "labelClassName";
      this.labelClassName.Size = new System.Drawing.Size(0, 17);
      this.labelClassName.TabIndex = 2;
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
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // buttonHelp
      // 
      this.buttonHelp.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.buttonHelp.Location = new System.Drawing.Point(208, 288);
      this.buttonHelp.Name = "buttonHelp";
      this.buttonHelp.Size = new System.Drawing.Size(72, 24);
      this.buttonHelp.TabIndex = 5;
      this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
      // 
      // SelectHelperSuperclassDialog
      // 
      this.AcceptButton = this.buttonOK;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(292, 319);
      this.ControlBox = false;
      this.Controls.Add(this.buttonHelp);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.labelClassName);
      this.Controls.Add(this.listViewClasses);
      this.Controls.Add(this.textBoxClassName);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SelectHelperSuperclassDialog";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SelectHelperSuperclassDialog_KeyUp);
      this.ResumeLayout(false);

    }
    #endregion

    private void buttonCancel_Click(object sender, System.EventArgs e) {
      // This has no effect on the returned name, since the return value for a cancelled dialog is
      // currentBaseClass.
      textBoxClassName.Text = "";
    }

    // any time the subclass textbox is modified, we need to run through the listbox
    // values to see if there is a match, and if so, we need to highlight it there too.
    private void textBoxClassName_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
      // clear out the list of selected items - a bit heavy handed but effective.
      listViewClasses.SelectedItems.Clear();

      // if good value, enable the OK button
      foreach (System.Windows.Forms.ListViewItem item in listViewClasses.Items) {
        // The match is exact and case-sensitive, so "rationaltestscript" selects nothing and
        // leaves OK disabled.
        if (textBoxClassName.Text == item.Text) {
          item.Selected = true;
          buttonOK.Enabled = true;
          return;
        }
      }
      buttonOK.Enabled = false;
    }

    private void listViewClasses_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
      System.Windows.Forms.ListView.SelectedListViewItemCollection state = listViewClasses.SelectedItems;

      // A click on empty list space leaves no selection, which empties the text box and disables
      // OK.
      if (state.Count > 0) {
        System.Windows.Forms.ListViewItem it = state[0];
        textBoxClassName.Text = it.Text;
        buttonOK.Enabled = true;
      } else {
        textBoxClassName.Text = "";
        buttonOK.Enabled = false;
      }      
    }
    private void buttonHelp_Click(object sender, System.EventArgs e) {
      PerformHelp();
    }

    /// <summary>
    /// Process the key events here...
    /// </summary>
    private void SelectHelperSuperclassDialog_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
      if (e.KeyCode == System.Windows.Forms.Keys.F1) {
        PerformHelp();
      }
    }
    
    private void PerformHelp() {
      // The help page is opened by its file name through the IDE object that rational_ide.GetIDE
      // returns.
      rational_ide.GetIDE().OpenHelp("SelectHelperSuperclassDB.htm");
    }    
        }
}
