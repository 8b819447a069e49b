/*
 * Wizard page for a new script's test object map, helper superclass, datapool and datapool
 * iterator. When shown, it fills the fields with the defaults stored for the datastore. If a
 * stored map or helper is missing or its file is gone, it falls back to the local map or
 * RationalTestScript and clears the stale setting. The getters read the control only while the
 * page is visible, and save the map or helper as the new default when the matching remember box is
 * checked. If the page was never shown, the getters return the stored defaults or an empty string.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.IO;

using Rational.Test.Ft.Ui.WizardDialog;
using Rational.Test.Ft.Datapool;

using Rational.Test.Ft.Util;
using Rational.Test.Ft.VisualStudio.Project;
using Rational.Test.Ft.Ui;
using Rational.Test.Ft.Script.Impl;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Script
{
	internal class SelectNewScriptAssetsPage : WizardPage
	{
		private SelectNewScriptAssetsPageControl pageControl;
		/// <summary>
		/// Holds the last value passed to SetVisible; the getters read the control only when it is
		/// true.
		/// </summary>
		private bool isVisible;
		private String datastore;
		/// <summary>
		/// These localized strings are both the text shown and the marker values compared against
		/// stored names.
		/// </summary>
		private string LOCAL_MAP = Message.Fmt("vs.local_map");
		private string LOCAL_DATAPOOL = Message.Fmt("vs.local_datapool");
		private string[] iteratorClasses;

		public SelectNewScriptAssetsPage()
		{
			this.pageControl  = new SelectNewScriptAssetsPageControl();
			SetControl(pageControl);
		}
		
		public override void SetVisible(bool visible)
		{
			isVisible = visible;
			if(visible)
			{
				NewScriptWizard wizard = (NewScriptWizard)GetWizard();
				datastore = wizard.GetDatastore();
				// Passes the datastore, the "vb" language, the local map, the default helper, the
				// local datapool and the script suffix to the control.
				pageControl.SetParams(datastore, "vb", LOCAL_MAP, "RationalTestScript", LOCAL_DATAPOOL, FileManager.GetScriptLanguageSuffix("vb")); 
				SetTitle(Message.Fmt("vs.selectnewscriptassetspage.title"));
				SetDescription(Message.Fmt("vs.selectnewscriptassetspage.desc"));
				if(wizard.GetCreateEmpty())
				{
					SetImage(2);
				}
				else
				{
					SetImage(9);
				}
				pageControl.selectMapLabel.Text = Message.Fmt("vs.selectnewscriptassetspage.selectmaplabel");
				String defaultMap = GetDefaultMap(datastore);
				pageControl.mapField.Text = defaultMap;
				pageControl.browseForMapButton.Text = Message.Fmt("vs.selectnewscriptassetspage.browsemaplabel");
					
				pageControl.selectSuperClassLabel.Text = Message.Fmt("vs.selectnewscriptassetspage.selectsuperslasslabel");
		
				String defaultHelper = GetDefaultHelper(datastore);
				pageControl.superClassField.Text = defaultHelper;
				pageControl.browseForSuperClassButton.Text = Message.Fmt("vs.selectnewscriptassetspage.browseclasslabel");
				pageControl.selectDatapoolLabel.Text = Message.Fmt("vs.selectnewscriptassetspage.selectdatapoollabel");
				
				String defaultDatapool = GetDefaultDatapool(datastore);
				pageControl.datapoolField.Text = defaultDatapool;		
				pageControl.browseForDatapoolButton.Text = Message.Fmt("vs.selectnewscriptassetspage.browsedatapoollabel");
				pageControl.labelIteratorClass.Text = Message.Fmt("vs.selectnewscriptassetspage.selectiteratorlabel");
				iteratorClasses = GetIteratorDescriptions();
				pageControl.comboBoxIteratorClass.Items.Clear();
				pageControl.comboBoxIteratorClass.Items.AddRange(iteratorClasses);
				// The first iterator description is preselected both by index and by text.
				pageControl.comboBoxIteratorClass.SelectedIndex = 0;
				pageControl.comboBoxIteratorClass.Text = iteratorClasses[0];
				pageControl.labelRememberSettings.Text = Message.Fmt("vs.selectnewscriptassetspage.defaults");
				pageControl.checkMapDefault.Text = Message.Fmt("vs.selectnewscriptassetspage.checkmapdefault");
				pageControl.checkSuperClassDefault.Text = Message.Fmt("vs.selectnewscriptassetspage.checksuperclassdefault");
			}
		}
		public override void PerformHelp()
		{
			rational_ide.GetIDE().OpenHelp("SelectTestObjectMapHelp.htm");
		}
		
		/// <summary>
		/// Matches the combo text case-insensitively to an iterator description and returns its
		/// class name, or the raw text if nothing matches; it returns "" while the page is hidden.
		/// </summary>
		public string GetIteratorClass()
		{
			if(!isVisible)
				return "";
			String description = pageControl.comboBoxIteratorClass.Text;
			DatapoolFactory.IteratorClassName[] iteratorClasses = DatapoolFactory.Get().GetIteratorClassNames();
			for(int i =0; i< iteratorClasses.Length; i++)
			{
				if(String.Compare(iteratorClasses[i].GetDescription(), description, true) == 0)
				{
					return iteratorClasses[i].GetName();
				}
			}
			return description;
		}
		/// <summary>
		/// NewScriptWizard compares this value against the iterator descriptions case-sensitively.
		/// </summary>
		public string GetScriptIterator()
		{
			return pageControl.GetIteratorClass();
		}
		/// <summary>
		/// Returns one description per iterator class, in factory order; a null factory list gives
		/// an empty array.
		/// </summary>
		private string[] GetIteratorDescriptions()
		{
			DatapoolFactory.IteratorClassName[] iteratorClasses = DatapoolFactory.Get().GetIteratorClassNames();
			int count = iteratorClasses == null ? 0 : iteratorClasses.Length;
			String[] descriptions = new String[count];
			for(int i= 0; i< count; i++)
			{
				descriptions[i] = iteratorClasses[i].GetDescription();
			}
			return descriptions;
		}
		/// <summary>
		/// A stored name is kept only if datastore plus name is an existing file, so "\m1" under
		/// "C:\ds" checks "C:\ds\m1"; otherwise the stored default is cleared and the local map is
		/// used.
		/// </summary>
		private string GetDefaultMap(string datastore)
		{
			string name = Rational.Test.Ft.VisualStudio.Project.Datastore.GetDefaultMapName(datastore);
			if(name == null || name.Equals(""))
			{
				name = LOCAL_MAP;
			}
			
			if(name.Equals(LOCAL_MAP))
			{
				return LOCAL_MAP;
			}
			else
			{
				if((new FileInfo(datastore + name)).Exists)
				{
					return name;
				}
				Rational.Test.Ft.VisualStudio.Project.Datastore.ClearDefaultMapName(datastore);
				return LOCAL_MAP;
			}
		}
		/// <summary>
		/// A dotted helper name maps to a file path, so "a.b.Helper" is checked as
		/// datastore/a/b/Helper plus the script suffix; if that file is missing, the preference is
		/// reset to "" and the base class is returned.
		/// </summary>
		private string GetDefaultHelper(string datastore)
		{
			string name = ScriptPreferences.GetScriptPreferences().GetHelperSuperclass(datastore);
			if(name == null || name.Equals(""))
			{
				name = "RationalTestScript";
			}
			if(name.Equals("RationalTestScript"))
			{
				return name;
			}

			string suffix = FileManager.GetScriptLanguageSuffix("vb");
			if(new FileInfo(datastore + "/" + name.Replace('.', '/') + "." + suffix).Exists)
			{
				return name;
			}

			ScriptPreferences.GetScriptPreferences().SetHelperSuperclass(datastore, "");
			return "RationalTestScript";
		}
		private string GetDefaultDatapool(string datastore)
		{
			// The datapool default is always the local datapool, whatever the datastore.
			return LOCAL_DATAPOOL;
		}
		public string GetMap()
		{
			if(isVisible)
			{
				string map = pageControl.GetMap();
				if(pageControl.GetRememberMap())
				{
					// A saved map is normalized to one leading backslash, so "maps\m1\" is stored
					// as "\maps\m1", the form GetDefaultMap joins to the datastore; an empty map
					// is stored as "".
					if(!map.Equals(""))
						map = @"\" + map.Trim(new char[] {'\\'});
				
					Rational.Test.Ft.VisualStudio.Project.Datastore.SetDefaultMapName(datastore, map);
				}
				return map;
			}
			// If the page was never shown, the stored default is returned and may be null or
			// empty.
			return Rational.Test.Ft.VisualStudio.Project.Datastore.GetDefaultMapName(((NewScriptWizard)GetWizard()).GetDatastore());
		}
		public string GetHelperName()
		{
			if(isVisible)
			{
				string helperName = pageControl.GetHelperName();
				if(pageControl.GetRemeberHelperName())
				{
					// The helper is saved as the datastore default only when its remember box is
					// checked.
					ScriptPreferences.GetScriptPreferences().SetHelperSuperclass(datastore, helperName);
				}
				return helperName;
			}
			// If the page was never shown, the stored helper preference is returned unchanged.
			return ScriptPreferences.GetScriptPreferences().GetHelperSuperclass(((NewScriptWizard)GetWizard()).GetDatastore());
		}
		public string GetDatapool()
		{
			// If the page was never shown, no datapool is chosen and "" is returned.
			if(isVisible)
				{
				return pageControl.GetDatapool();	
			}
			return "";
		}
	}
}
