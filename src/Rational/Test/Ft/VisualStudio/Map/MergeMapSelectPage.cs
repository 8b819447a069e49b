using System;
using System.Collections;
using System.Windows.Forms;

using Rational.Test.Ft;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Ui.WizardDialog;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Ui;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Map
{
	/// <summary>
	/// Wizard page listing the scripts and shared maps of a datastore, from which the ones to merge
	/// are picked.
	/// </summary>
	internal class MergeMapSelectPage : WizardPage
	{
		private MergeMapSelectPageControl pageControl;
		
		private bool  isVisible;

		private int monitorWorkSize;

		/// <summary>
		/// Monitor increment is monitorworksize / 1000.  This is the size of each
		/// increment.  Each call to increment is multiplied by this size.  The
		/// certainty here is that the current total % will always be less than 100
		/// and will always allow the monitor to finish with 100 %
		/// </summary>
		private int monitorIncrement;

		private String datastore;


		public MergeMapSelectPage(String datastore)
		{
			this.datastore = datastore;

			pageControl = new MergeMapSelectPageControl();
			SetControl(pageControl);
		}


		public override void SetVisible(bool visible)
		{
			this.isVisible = visible;
		 
			if ( visible )
			{
				SetTitle(Message.Fmt("vs.mergemapselectpage.title"));
				SetDescription(Message.Fmt("vs.mergemapselectpage.desc"));

				SetImage(5);


				pageControl.checkReconnect.Text = Message.Fmt("vs.mergemapselectpage.checkreconnect");

				// The list is loaded again, from empty, on every show.
				pageControl.listAssets.Items.Clear();
				LoadListView();
			}
		}

		/// <summary>
		/// Pass back the selected items.
		/// </summary>
		/// <returns>A list of selected items on the view.</returns>
		public ArrayList GetFromFilesArray(IActionMonitor monitor)
		{
			ArrayList fromFileList = new ArrayList(32);

			ListView.SelectedListViewItemCollection coll = pageControl.listAssets.SelectedItems;

			// The progress monitor is split into 1000 units over the selected items.
			monitorWorkSize = (coll == null ? 0 : coll.Count);

			// E.g. 3 items give 333 per item (999 in all); 1000 or more items give 1 each.
			monitorIncrement = (monitorWorkSize < 1000 && monitorWorkSize > 0 ? (1000 / monitorWorkSize) : 1);

			IEnumerator list = coll.GetEnumerator();

			list.Reset();

			while(list.MoveNext())
			{
				ListViewItem item = (ListViewItem)list.Current;

				String fname = null;

				// Each selected script is checked out, and its map is named from the script's base
				// name; a map is added as it stands.
				if ( ((CopyTestObjectsAssetType)item.Tag) == CopyTestObjectsAssetType.SCRIPT )
				{
					String datastoreRelativeScriptName = item.Text;

					CMBaseTransaction trans = new CMScriptTransaction(Rational.Test.Ft.Script.Impl.ScriptDefinition.Load(datastore, datastoreRelativeScriptName));
					trans.CheckoutIfNecessary("", true, false);
					fname = FileManager.GetDataStoreRelativeName(FileManager.GetBaseName(datastoreRelativeScriptName), 3);
				}
				else
				{
					fname = item.Text;
				}

				if (fname != null)
				{
					fromFileList.Add(fname);
				}

				// Each item advances the monitor, even one that added no file name.
				monitor.Worked(monitorIncrement);
			}

			return fromFileList;
		}

		void LoadListView()
		{
			DatastoreDefinition dd = DatastoreDefinition.Get(datastore);
			DatastoreDefinition.Refresh(datastore);  /// make sure we have refreshed our def.
				
			IEnumerator scripts = dd.GetScripts();
			if (scripts != null)
			{
				scripts.Reset();
			
				while(scripts.MoveNext())
				{
					ListViewItem item = new ListViewItem((String)scripts.Current, 1);	
					pageControl.listAssets.Items.Add(item);
					item.Tag = CopyTestObjectsAssetType.SCRIPT;
				}
			}

			IEnumerator maps = dd.GetSharedMaps();				
			if (maps != null)
			{
				maps.Reset();
			
				while(maps.MoveNext())
				{
					ListViewItem item = new ListViewItem((String)maps.Current, 0);	
					pageControl.listAssets.Items.Add(item);
					item.Tag = CopyTestObjectsAssetType.MAP;
				}
			}

		}

		/// <summary>
		/// Calculates the amount of progress to pass to a monitor based on the number
		/// of items we have already passed to the monitor
		/// </summary>
		/// <returns></returns>
		public int GetWorkLeftSize()
		{
			if ( monitorWorkSize >= 1000 )
			{
				return 1000;
			}
			else 
			{
				// With 3 items this gives 2000 - 999 = 1001, and with none it gives 2000, so the
				// total always reaches 2000.
				return 2000 - (monitorIncrement * monitorWorkSize);
			}
		}

		/// <summary>
		/// Did the user use map option
		/// </summary>
		/// <returns>should we use a map</returns>
		public bool GetUseMap()
		{
			return pageControl.GetUseMap();
		}


		public override void PerformHelp()
		{
			/// show help for this page
			rational_ide.GetIDE().OpenHelp("MergeMapSelectPage.htm");
		}
	
	}


}
