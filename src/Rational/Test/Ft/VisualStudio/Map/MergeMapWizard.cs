/*
 * Runs a one-page wizard that merges maps into an existing map file of a datastore. A static flag,
 * guarded by a lock on the type, is set when the wizard is constructed and cleared by
 * PerformFinish or PerformCancel, so IsMergeMapWizardOpen reports whether one is in progress. On
 * finish, the page supplies the selected names and the reconnect choice, and the datastore's
 * client combines them into the target map under a progress task.
 */
using Rational.Test.Ft.Util;
namespace Rational.Test.Ft.VisualStudio.Map
{
	using System.Collections;	
	using Rational.Test.Ft.Vp.Impl;
	using Rational.Test.Ft.Cm;
	using Rational.Test.Ft.Vp;
	using Rational.Test.Ft.Ui;
	using Rational.Test.Ft.Ui.WizardDialog;
	using Rational.Test.Ft.Application;
	using Rational.Test.Ft.VisualStudio.Dialogs;
	using Rational.Test.Ft.Script.Impl;
	using EnvDTE;

	/// <summary>
	/// Summary description for MergeMapWizard.
	/// </summary>
	internal class MergeMapWizard:Wizard
	{
		private MergeMapSelectPage mergeMapSelectPage;
		private string datastore;
		private string mapFile;
		private EnvDTE.DTE dte;
		/// <summary>
		/// Shared by every instance; read and written only inside lock(typeof(MergeMapWizard)).
		/// </summary>
		private static bool bWizardOpen = false;

		private static bool SetWizardOpenFlag()
		{
			lock(typeof(MergeMapWizard))
			{
			  if (MergeMapWizard.bWizardOpen)
				return false;
			  MergeMapWizard.bWizardOpen = true;
			  return true;
			}
		}
		private static void UnsetWizardOpenFlag()
		{
			lock(typeof(MergeMapWizard))
			{
			  MergeMapWizard.bWizardOpen = false;
			}
		}

		public static bool IsMergeMapWizardOpen()
		{
			lock(typeof(MergeMapWizard))
			{
				return bWizardOpen;
			}
		}

		public MergeMapWizard(EnvDTE.DTE dte,string datastore, string mapFile)
		{
			this.datastore = datastore;
			this.mapFile = mapFile;
			this.dte = dte;
			// Marks the wizard as open; the flag stays set until PerformFinish or PerformCancel
			// runs.
			SetWizardOpenFlag();
		}

		public override void AddPages()
		{
			this.mergeMapSelectPage = new MergeMapSelectPage(this.datastore);
			AddPage(this.mergeMapSelectPage);
		}

		public override bool PerformFinish()
		{
			// Cleared before any work, so the flag is reset even when the merge below throws.
			UnsetWizardOpenFlag();				

			UIFeedback UIFeedback  = new UIFeedback();
			try
			{			
				// The progress task is sized at 2000 units; the page reports per-item work through
				// UIFeedback and the remainder is reported below.
				UIFeedback.BeginTask("",2000);
																					
				UIFeedback.SubTask(Message.Fmt("vs.newmappage.process_files"),0);
			
				PreferenceStore store = PreferenceStore.GetPreferenceStore();

				ArrayList array=mergeMapSelectPage.GetFromFilesArray(UIFeedback);
				string targetFile=this.mapFile;
				bool bReconnect=mergeMapSelectPage.GetUseMap();

				UIFeedback.SubTask(Message.Fmt("vs.mergemapwizard.process_files"),0);
				int arrayCount=array.Count;
				// With no selected names, CombineMaps is not called and the target map is left
				// unchanged.
				if (arrayCount>0)
				{
					// CombineMaps takes a string array, so the ArrayList entries are copied into
					// one of the same length.
					string[] exceptions=new string[arrayCount];
					for(int i=0;i<arrayCount;i++)
					{
						exceptions[i]=(string)array[i];
					}
					FtClientManager.GetClient(this.datastore, false).CombineMaps( targetFile, exceptions,bReconnect);
				}
				int workLeftSize=mergeMapSelectPage.GetWorkLeftSize();							
				UIFeedback.Worked(workLeftSize/2);
			} 
			catch(RationalTestRemoteException rtre)
			{
				throw rtre;
			} 
			finally
			{	
				// Runs on every exit, so the progress task is closed after success or an
				// exception.
				UIFeedback.Done();
			}
			return true;
		}

		public override bool PerformCancel()
		{
			UnsetWizardOpenFlag();				
			return base.PerformCancel();
		}

		public override void Dispose()
		{
			base.Dispose();
		}
	}
}
