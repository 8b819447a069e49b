/*
 * Provides a page where the user picks a map, a helper superclass, a datapool and an iterator
 * class for a new script. SetParams supplies the datastore path, language, script suffix and the
 * sentinel strings for the defaults. Each text edit or browse dialog then runs ValidatePage, which
 * checks that non-sentinel names exist as files under the datastore and enables or disables the
 * parent form's accept button. The getters hand back the chosen values with sentinels turned into
 * empty strings, and two checkboxes record whether map and superclass should be remembered.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Rational.Test.Ft.VisualStudio.Map;
using Rational.Test.Ft.VisualStudio.Dp;
using Rational.Test.Ft.VisualStudio.SuperScript;

namespace Rational.Test.Ft.VisualStudio.Script
{
	internal class SelectNewScriptAssetsPageControl : System.Windows.Forms.UserControl
	{
		public System.Windows.Forms.TextBox mapField;
		public System.Windows.Forms.TextBox superClassField;
		public System.Windows.Forms.TextBox datapoolField;

		public System.Windows.Forms.Button browseForMapButton;
		public System.Windows.Forms.Button browseForSuperClassButton;
		public System.Windows.Forms.Button browseForDatapoolButton;

		public System.Windows.Forms.Label selectMapLabel;
		public System.Windows.Forms.Label selectSuperClassLabel;
		public System.Windows.Forms.Label selectDatapoolLabel;
		public System.Windows.Forms.Label labelRememberSettings;
		public System.Windows.Forms.Label labelIteratorClass;

		public System.Windows.Forms.ComboBox comboBoxIteratorClass;

		public System.Windows.Forms.CheckBox checkMapDefault;
		public System.Windows.Forms.CheckBox checkSuperClassDefault;
	
		/// <summary>
		/// Set only by SetParams. The three ...String values are sentinels that stand for the
		/// default choice rather than a file: ValidatePage skips the file check for them, and the
		/// getters return them as empty strings.
		/// </summary>
		private string datastore;
		private string language;
		private string localMapString;
		private string rationalTestScriptString;
		private string localDatapoolString;
		private string scriptLanguageSuffix;

		// Returned by the control
		private string map;
		/// <summary>
		/// These and map are filled in by ValidatePage, not by the text boxes themselves, and stay
		/// null until it first runs.
		/// </summary>
		private string superclass;
		private string datapool;
		private string iteratorClass;
		private bool rememberMap;
		private bool rememberSuperClass;

		public SelectNewScriptAssetsPageControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Must be called before the user edits or browses, because ValidatePage reads the
		/// datastore path, suffix and sentinels stored here.
		/// </summary>
		public void SetParams(
			string datastore,
			string language,
			string localMapString,
			string rationalTestScriptString,
			string localDatapoolString, 
			string scriptLanguageSuffix)
		{
			this.datastore = datastore;
			this.language = language;
			this.localMapString = localMapString;
			this.rationalTestScriptString = rationalTestScriptString;
			this.localDatapoolString = localDatapoolString;
			this.scriptLanguageSuffix = scriptLanguageSuffix;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mapField = new System.Windows.Forms.TextBox();
			this.checkMapDefault = new System.Windows.Forms.CheckBox();
			this.labelRememberSettings = new System.Windows.Forms.Label();
			this.superClassField = new System.Windows.Forms.TextBox();
			this.datapoolField = new System.Windows.Forms.TextBox();
			this.checkSuperClassDefault = new System.Windows.Forms.CheckBox();
			this.selectMapLabel = new System.Windows.Forms.Label();
			this.selectSuperClassLabel = new System.Windows.Forms.Label();
			this.selectDatapoolLabel = new System.Windows.Forms.Label();
			this.browseForMapButton = new System.Windows.Forms.Button();
			this.browseForSuperClassButton = new System.Windows.Forms.Button();
			this.browseForDatapoolButton = new System.Windows.Forms.Button();
			this.labelIteratorClass = new System.Windows.Forms.Label();
			this.comboBoxIteratorClass = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// mapField
			// 
			this.mapField.Location = new System.Drawing.Point(200, 24);
			this.mapField.Name = "mapField";
			this.mapField.Size = new System.Drawing.Size(208, 20);
			this.mapField.TabIndex = 1;
			this.mapField.Text = "";
			this.mapField.TextChanged += new System.EventHandler(this.mapField_TextChanged);
			// 
			// checkMapDefault
			// 
			this.checkMapDefault.Location = new System.Drawing.Point(56, 200);
			this.checkMapDefault.Name = "checkMapDefault";
			this.checkMapDefault.Size = new System.Drawing.Size(440, 16);
			this.checkMapDefault.TabIndex = 12;
			this.checkMapDefault.CheckedChanged += new System.EventHandler(this.checkMapDefault_CheckedChanged);
			// 
			// labelRememberSettings
			// 
			this.labelRememberSettings.AutoSize = true;
			this.labelRememberSettings.Location = new System.Drawing.Point(16, 168);
			this.labelRememberSettings.Name = "labelRememberSettings";
			this.labelRememberSettings.Size = new System.Drawing.Size(125, 16);
			this.labelRememberSettings.TabIndex = 11;
			this.labelRememberSettings.Text = "labelRememberSettings";
			// 
			// superClassField
			// 
			this.superClassField.Location = new System.Drawing.Point(200, 56);
			this.superClassField.Name = "superClassField";
			this.superClassField.Size = new System.Drawing.Size(208, 20);
			this.superClassField.TabIndex = 4;
			this.superClassField.Text = "";
			this.superClassField.TextChanged += new System.EventHandler(this.superClassField_TextChanged);
			// 
			// datapoolField
			// 
			this.datapoolField.Location = new System.Drawing.Point(200, 88);
			this.datapoolField.Name = "datapoolField";
			this.datapoolField.Size = new System.Drawing.Size(208, 20);
			this.datapoolField.TabIndex = 7;
			this.datapoolField.Text = "";
			this.datapoolField.TextChanged += new System.EventHandler(this.datapoolField_TextChanged);
			// 
			// checkSuperClassDefault
			// 
			this.checkSuperClassDefault.Location = new System.Drawing.Point(56, 224);
			this.checkSuperClassDefault.Name = "checkSuperClassDefault";
			this.checkSuperClassDefault.Size = new System.Drawing.Size(440, 16);
			this.checkSuperClassDefault.TabIndex = 13;
			this.checkSuperClassDefault.CheckedChanged += new System.EventHandler(this.checkSuperClassDefault_CheckedChanged);
			// 
			// selectMapLabel
			// 
			this.selectMapLabel.AutoSize = true;
			this.selectMapLabel.Location = new System.Drawing.Point(16, 26);
			this.selectMapLabel.Name = "selectMapLabel";
			this.selectMapLabel.Size = new System.Drawing.Size(84, 16);
			this.selectMapLabel.TabIndex = 0;
			this.selectMapLabel.Text = "selectMapLabel";
			// 
			// selectSuperClassLabel
			// 
			this.selectSuperClassLabel.AutoSize = true;
			this.selectSuperClassLabel.Location = new System.Drawing.Point(16, 58);
			this.selectSuperClassLabel.Name = "selectSuperClassLabel";
			this.selectSuperClassLabel.Size = new System.Drawing.Size(120, 16);
			this.selectSuperClassLabel.TabIndex = 3;
			this.selectSuperClassLabel.Text = "selectSuperClassLabel";
			// 
			// selectDatapoolLabel
			// 
			this.selectDatapoolLabel.AutoSize = true;
			this.selectDatapoolLabel.Location = new System.Drawing.Point(16, 90);
			this.selectDatapoolLabel.Name = "selectDatapoolLabel";
			this.selectDatapoolLabel.Size = new System.Drawing.Size(107, 16);
			this.selectDatapoolLabel.TabIndex = 6;
			this.selectDatapoolLabel.Text = "selectDatapoolLabel";
			// 
			// browseForMapButton
			// 
			this.browseForMapButton.Location = new System.Drawing.Point(416, 24);
			this.browseForMapButton.Name = "browseForMapButton";
			this.browseForMapButton.Size = new System.Drawing.Size(96, 23);
			this.browseForMapButton.TabIndex = 2;
			this.browseForMapButton.Click += new System.EventHandler(this.browseForMapButton_Click);
			// 
			// browseForSuperClassButton
			// 
			this.browseForSuperClassButton.Location = new System.Drawing.Point(416, 56);
			this.browseForSuperClassButton.Name = "browseForSuperClassButton";
			this.browseForSuperClassButton.Size = new System.Drawing.Size(96, 23);
			this.browseForSuperClassButton.TabIndex = 5;
			this.browseForSuperClassButton.Click += new System.EventHandler(this.browseForSuperClassButton_Click);
			// 
			// browseForDatapoolButton
			// 
			this.browseForDatapoolButton.Location = new System.Drawing.Point(416, 88);
			this.browseForDatapoolButton.Name = "browseForDatapoolButton";
			this.browseForDatapoolButton.Size = new System.Drawing.Size(96, 23);
			this.browseForDatapoolButton.TabIndex = 8;
			this.browseForDatapoolButton.Click += new System.EventHandler(this.browseForDatapoolButton_Click);
			// 
			// labelIteratorClass
			// 
			this.labelIteratorClass.AutoSize = true;
			this.labelIteratorClass.Location = new System.Drawing.Point(16, 122);
			this.labelIteratorClass.Name = "labelIteratorClass";
			this.labelIteratorClass.Size = new System.Drawing.Size(93, 16);
			this.labelIteratorClass.TabIndex = 9;
			this.labelIteratorClass.Text = "labelIteratorClass";
			// 
			// comboBoxIteratorClass
			// 
			this.comboBoxIteratorClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxIteratorClass.Location = new System.Drawing.Point(48, 144);
			this.comboBoxIteratorClass.MaxDropDownItems = 2;
			this.comboBoxIteratorClass.Name = "comboBoxIteratorClass";
			this.comboBoxIteratorClass.Size = new System.Drawing.Size(224, 21);
			this.comboBoxIteratorClass.TabIndex = 10;
			this.comboBoxIteratorClass.SelectedIndexChanged += new System.EventHandler(this.comboBoxIteratorClass_SelectedIndexChanged);
			// 
			// SelectNewScriptAssetsPageControl
			// 
			this.Controls.Add(this.comboBoxIteratorClass);
			this.Controls.Add(this.labelIteratorClass);
			this.Controls.Add(this.browseForDatapoolButton);
			this.Controls.Add(this.browseForSuperClassButton);
			this.Controls.Add(this.browseForMapButton);
			this.Controls.Add(this.selectDatapoolLabel);
			this.Controls.Add(this.selectSuperClassLabel);
			this.Controls.Add(this.selectMapLabel);
			this.Controls.Add(this.checkSuperClassDefault);
			this.Controls.Add(this.datapoolField);
			this.Controls.Add(this.superClassField);
			this.Controls.Add(this.labelRememberSettings);
			this.Controls.Add(this.checkMapDefault);
			this.Controls.Add(this.mapField);
			this.Name = "SelectNewScriptAssetsPageControl";
			this.Size = new System.Drawing.Size(520, 256);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// TextChanged already validates when the returned name differs from the old one. The
		/// explicit call covers an unchanged name, so the OK button state is still recomputed.
		/// </summary>
		private void browseForMapButton_Click(object sender, System.EventArgs e)
		{
			IMapSelector mapSelector = new SelectMapDialog();
			string mapPathString = mapSelector.AskForMapName(datastore, mapField.Text);
			mapField.Text = mapPathString;
			ValidatePage();
		}

		private void browseForSuperClassButton_Click(object sender, System.EventArgs e)
		{
			IHelperSelector superclassSelector = new SelectHelperSuperclassDialog();
			string hascActionName = superclassSelector.AskForBaseClassName(datastore, language, superClassField.Text);
			superClassField.Text = hascActionName;
			ValidatePage();
		}

		private void browseForDatapoolButton_Click(object sender, System.EventArgs e)
		{
			IDatapoolSelector datapoolSelector = new SelectDatapoolDialog();
			string datapoolNameString = datapoolSelector.AskForDatapoolName(datastore, datapoolField.Text);
			datapoolField.Text = datapoolNameString;
			ValidatePage();
		}

		/// <summary>
		/// Called when the map entry textbox contents changes. 
		/// We can then deaactivate the OK button if the entered map text is not EDT_MAP or a valid .map file
		/// </summary>
		private void mapField_TextChanged(object sender, System.EventArgs e)
		{
			ValidatePage();
		}

		/// <summary>
		/// Called when the satclass entry textbox contents changes. 
		/// We can then deaactivate the OK button if the entered helper name is not .Rational.Test.Script or a valid file
		/// </summary>
		private void superClassField_TextChanged(object sender, System.EventArgs e)
		{
			ValidatePage();
		}

		/// <summary>
		/// Called when the datapool entry textbox contents changes. 
		/// We can then deaactivate the OK button if the entered datapool text is not EDT_LOCAL or a valid .rdp file
		/// </summary>
		private void datapoolField_TextChanged(object sender, System.EventArgs e)
		{
			ValidatePage();
		}

		private void comboBoxIteratorClass_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The iterator class stays null until an item is selected.
			iteratorClass = comboBoxIteratorClass.SelectedItem.ToString();
			comboBoxIteratorClass.Text = iteratorClass;
		}

		/// <summary>
		/// Make sure the user has entered a valid map, datapool and superclass.
		/// </summary>
		private void ValidatePage()
		{
		    // Needs a parent form whose AcceptButton is a Button. Its Enabled state is the only
		    // result of the check, besides the map, superclass and datapool fields.
		    Button OKButton = (Button)ParentForm.AcceptButton;

			// If the map field isn't filled in, use the default name
				map = mapField.Text;
				// An empty map falls back to the sentinel, which counts as valid. Any other name
				// is taken relative to the datastore: "maps\a.rftmap" with datastore "C:\ds"
				// checks "C:\ds\maps\a.rftmap".
				if ((map == null) || map.Equals(""))
					map = localMapString;
					
				// if not EDT_LOCAL
				if (!map.Equals(localMapString))
				{
					// look at the filesystem to see if there is a map file of this name
					FileInfo mapFile = new FileInfo(this.datastore + "\\" + map);
					// if there is no map file, invalid
					if (!mapFile.Exists)
					{
						// disable the OK button
						OKButton.Enabled = false;
						// Checks stop at the first failure, in the order map, superclass,
						// datapool, so returning here leaves superclass and datapool at their
						// values from the previous run.
						return;
					}
				}
	
				superclass = superClassField.Text;
				// if superclass != EDT_PARENT_NAME
				if (!superclass.Equals(rationalTestScriptString))
				{
					// Dots in the class name become folders: "lib.MyHelper" checks datastore +
					// "/lib/MyHelper." + scriptLanguageSuffix. Unlike map and datapool, an empty
					// field has no sentinel fallback.
					FileInfo helperFile = new FileInfo(this.datastore + "/" + superclass.Replace('.', '/') + "." + scriptLanguageSuffix);
					// if there's no helper, invalid
					if (!helperFile.Exists)
					{
						// disable the OK button
						OKButton.Enabled = false;
						return;
					}
				}

				// If the datapool field isn't filled in, use the default name
				datapool = datapoolField.Text;
				// Same fallback as the map: an empty field means the local datapool and passes.
				if ((datapool == null) || datapool.Equals(""))
					datapool = localDatapoolString;
					
				// if not EDT_LOCAL
				if (!datapool.Equals(localDatapoolString))
				{
					// look at the filesystem to see if there is a datapool file of this name
					FileInfo datapoolFile = new FileInfo(this.datastore + "\\" + datapool);
					// if there is no data pool file, invalid
					if (!datapoolFile.Exists)
					{
						// disable the OK button
						OKButton.Enabled = false;
						return;
					}
				}
				// Reached only when all three checks pass.
				OKButton.Enabled = true;

		}


		/// <summary>
		/// Replaces the sentinel with "" in the field itself, so later calls also return "".
		/// Requires ValidatePage to have run, since map is null before that.
		/// </summary>
		public string GetMap()
		{
			// Clean the map name before returning it
			if (map.Equals(localMapString))
				map = "";
			return map;
		}
		
		/// <summary>
		/// Follows checkMapDefault through its CheckedChanged handler, and stays false until the
		/// box is toggled.
		/// </summary>
		public bool GetRememberMap()
		{
			return rememberMap;
		}
		
		public string GetHelperName()
		{
			// Clean the superclass before returning it
			if (superclass.Equals(rationalTestScriptString))
				superclass = "";
			return superclass;
		}
		
		public bool GetRemeberHelperName()
		{
			return rememberSuperClass;
		}
		
		public string GetDatapool()
		{
			// Clean the datapool name before returning it
			if (datapool.Equals(localDatapoolString))
				datapool = "";
			return datapool;
		}

		public string GetIteratorClass()
		{
			return iteratorClass;
		}

		private void checkMapDefault_CheckedChanged(object sender, System.EventArgs e)
		{
			rememberMap = checkMapDefault.Checked;
		}

		private void checkSuperClassDefault_CheckedChanged(object sender, System.EventArgs e)
		{
			rememberSuperClass = checkSuperClassDefault.Checked;
		}
	}
}
