/*
 * The page of the new map wizard where the user picks scripts and shared maps whose test objects
 * go into the new map. Each time the page is shown it sets its localized texts and reloads the
 * asset list from the datastore. At finish, GetFromFilesArray turns the selection into
 * datastore-relative map names and reports progress; GetWorkLeftSize then gives the units still
 * owed to the 2000-unit task.
 */
using Rational.Test.Ft.Util;
namespace Rational.Test.Ft.VisualStudio.Map
{
	using System.Collections;
	using System.Windows.Forms;	
	using Rational.Test.Ft.Vp.Impl;
	using Rational.Test.Ft.Cm;
	using Rational.Test.Ft.Vp;
	using Rational.Test.Ft.Util;
	using Rational.Test.Ft.Ui;
	using Rational.Test.Ft.Ui.WizardDialog;
	using Rational.Test.Ft.VisualStudio.Dialogs;
	using Rational.Test.Ft.Services;
	using Rational.Test.Ft.Script;
	using Rational.Test.Ft.Script.Impl;
	using Rational.Test.Ft.VisualStudio;
	using Message = Rational.Test.Ft.Util.Message;

	/// <summary>
	/// Code-behind for the first page of the new map wizard.  Lets the user 
	/// choose to copy test objects to the new map.
	/// </summary>
	internal class NewMapCopyTestObjectsPage : WizardPage
	{
		private NewMapCopyTestObjectsPageControl pageControl = null;
		private bool isVisible = false;
		/// <summary>
		/// Number of selected items in the last GetFromFilesArray call.
		/// </summary>
		private int monitorWorkSize;
		/// <summary>
		/// Units reported per item, chosen so the items add up to about 1000.
		/// </summary>
		private int monitorIncrement;
		private string datastore;

		public NewMapCopyTestObjectsPage(string datastore) 
		{
			this.datastore=datastore;
			this.pageControl = new NewMapCopyTestObjectsPageControl();
			SetControl(this.pageControl);
		}

		/// <summary>
		/// Updates page control references if not created yet.
		/// </summary>
		public override void SetVisible(bool visible)
		{
            isVisible = visible;
			if (visible) 
			{
				SetTitle(Message.Fmt("vs.newmapcopytestobjectspage.title"));
				SetDescription(Message.Fmt("vs.newmapcopytestobjectspage.desc"));
				SetImage(1);

				this.pageControl.radioCreateEmptyMap.Text = Message.Fmt(
					"vs.newmapcopytestobjectspage.empty");
				this.pageControl.radioCopyTestObjects.Text = Message.Fmt(
					"vs.newmapcopytestobjectspage.copy");
				this.pageControl.checkReconnect.Text = Message.Fmt(
					"vs.newmapcopytestobjectspage.checkreconnect");
				pageControl.checkMapDefault.Text =  Message.Fmt(
					"vs.newmapcopytestobjectspage.checkmapdefault");
				
				// Reloaded on each showing, so the list reflects the datastore at that moment.
				LoadListView();
			}
		}

		public bool GetUseNewMap()
		{
			return this.pageControl.GetUseNewMap();
		}

		public ArrayList GetFromFilesArray(IActionMonitor monitor)
		{
			ArrayList array=new ArrayList(32);
			// An empty map takes no test objects, whatever the list still has selected.
			if (this.pageControl.radioCreateEmptyMap.Checked)
				return array;
			System.Windows.Forms.ListView.SelectedListViewItemCollection items  = this.pageControl.listAssets.SelectedItems;

			this.monitorWorkSize = items!=null?items.Count:0;
			// Example: 3 selected items give 1000/3 = 333 per item, 999 in all; 0 items, or 1000
			// and more, give 1.
			this.monitorIncrement = ((this.monitorWorkSize< 1000) && (this.monitorWorkSize >0))?1000/this.monitorWorkSize:1;
			
			IEnumerator childs  = items.GetEnumerator();
			childs.Reset();
			while(childs.MoveNext())
			{
				ListViewItem lvi=(ListViewItem) childs.Current;
				string str=null;
				if ((CopyTestObjectsAssetType) lvi.Tag==CopyTestObjectsAssetType.SCRIPT)
				{
					// Checkout files only when we append them and not when they are part
					// of the starting kit

					string file = lvi.Text;
					// The script's definition is loaded and passed to CheckoutIfNecessary only
					// when the reconnect box is checked.
					if(this.GetUseNewMap())
					{
						CMScriptTransaction cmTransaction = new CMScriptTransaction(
							Rational.Test.Ft.Script.Impl.ScriptDefinition.Load(
							this.datastore, file));
						cmTransaction.CheckoutIfNecessary("",true,false);
					}
                    // A script contributes the MAP-type datastore-relative name built from its
                    // base name, not the script name itself.
                    str = FileManager.GetDataStoreRelativeName(FileManager.GetBaseName(file), FileManager.FILE_TYPE.MAP);
				}
				else
				{
					str=lvi.Text;
				}
				// A null name is skipped, but the item still counts toward progress below.
				if (str!=null)
				{			    
					array.Add(str);
				}
				monitor.Worked(this.monitorIncrement);
			}
			return array;
		}

		private void LoadListView()
		{
			//DatastoreDefinition Load
			this.pageControl.listAssets.Items.Clear();
			// Scripts are added first with image 1, then shared maps with image 0; each item's Tag
			// records its type for the selection handler and GetFromFilesArray.
			DatastoreDefinition dfnDatastore= DatastoreDefinition.Get(this.datastore);
			DatastoreDefinition.Refresh(this.datastore);
			IEnumerator array = dfnDatastore.GetScripts();
			if (array != null)
			{
				array.Reset();
				while (array.MoveNext())
				{
					ListViewItem lvi = new ListViewItem((string)array.Current,1);
					this.pageControl.listAssets.Items.Add(lvi);
					lvi.Tag=CopyTestObjectsAssetType.SCRIPT;
				}
			}

			IEnumerator arrayMaps = dfnDatastore.GetSharedMaps();
			if (arrayMaps != null)
			{
				arrayMaps.Reset();
				while (arrayMaps.MoveNext())
				{
					ListViewItem lvi = new ListViewItem((string)arrayMaps.Current, 0);
					this.pageControl.listAssets.Items.Add(lvi);
					lvi.Tag=CopyTestObjectsAssetType.MAP;
				}
			}
		}

		/// <summary>
		/// Example: with 3 items, 2000 - 333*3 = 1001 remains. If the empty-map choice made
		/// GetFromFilesArray return early, the fields keep their earlier values, both 0 at first,
		/// which gives 2000.
		/// </summary>
		public int GetWorkLeftSize()
		{
			if (this.monitorWorkSize >= 1000)
				return 1000; //there is no increment
			else 
				return 2000-monitorIncrement*this.monitorWorkSize;
		}

		public bool GetMakeMapAsDefault()
		{
			return this.pageControl.GetMakeMapAsDefault();
		}
		/// <summary>
		/// Invoke the help document.
		/// </summary>
		public override void PerformHelp() 
		{
			rational_ide.GetIDE().OpenHelp("OmSelectTestAsset.htm");
		}
	}
}
