/*
 * Runs a one-page wizard that creates a new map in a datastore, either empty or built from chosen
 * scripts and shared maps. A static flag, guarded by a lock on the type, is set on construction
 * and cleared by PerformFinish or PerformCancel, and IsNewMapWizardOpen reads it. On finish, the
 * page's selection becomes names for CombineMaps, or CreateMap makes an empty map when there are
 * none. The map can then be stored as the datastore's default, all under a 2000-unit progress
 * task.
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
	/// Summary description for NewMapWizard.
	/// </summary>
	internal class NewMapWizard:Wizard
	{
		private NewMapCopyTestObjectsPage newMapCopyTestObjectsPage;
		private string datastore;		
		private string mapFile;		
		private EnvDTE.DTE dte;
		
		/// <summary>
		/// Shared by every instance; read and written only inside lock(typeof(NewMapWizard)).
		/// </summary>
		private static bool bWizardOpen = false;

		private static bool SetWizardOpenFlag()
		{
			lock(typeof(NewMapWizard))
			{
			  if (NewMapWizard.bWizardOpen)
				return false;
			  NewMapWizard.bWizardOpen = true;
			  return true;
			}
		}
		private static void UnsetWizardOpenFlag()
		{
			lock(typeof(NewMapWizard))
			{
			  NewMapWizard.bWizardOpen = false;
			}
		}

		public static bool IsNewMapWizardOpen()
		{
			lock(typeof(NewMapWizard))
			{
				return bWizardOpen;
			}
		}

		public NewMapWizard(EnvDTE.DTE dte, string datastore, string mapFile)
		{
			this.datastore=datastore;
			this.mapFile=mapFile;
			this.dte = dte;
			SetWizardOpenFlag();
		}

		public override void AddPages()
		{
			this.newMapCopyTestObjectsPage = new NewMapCopyTestObjectsPage(this.datastore);
			AddPage(this.newMapCopyTestObjectsPage);
		}

		public override bool PerformFinish()
		{
			// Cleared before any work, so the flag is reset even when map creation throws.
			UnsetWizardOpenFlag();				

			UIFeedback UIFeedback  = new UIFeedback();
			try
			{	
				// Example: 3 items report 999 units, then workLeftSize 1001 is reported as 500
				// twice, for 1999 of 2000.
				UIFeedback.BeginTask("",2000);								
															
				UIFeedback.SubTask(Message.Fmt("vs.newmapwizard.process_files"),0);
			

				ArrayList array=newMapCopyTestObjectsPage.GetFromFilesArray(UIFeedback);
				string targetFile=this.mapFile;
				bool bReconnect=newMapCopyTestObjectsPage.GetUseNewMap();
				
				UIFeedback.SubTask(Message.Fmt("vs.newmapwizard.creating"),0);
				int arrayCount=array.Count;
				// Strip off the datastore path.
				targetFile=targetFile.Substring(datastore.Length);
				// An empty selection, including the empty-map choice, creates a map with no
				// source; otherwise the names are combined into the target with the reconnect
				// flag.
				if (arrayCount==0)
				{
					FtClientManager.GetClient(this.datastore, false).CreateMap(null,targetFile);
				}
				else
				{
					string[] exceptions=new string[arrayCount];
					for(int i=0;i<arrayCount;i++)
					{
						exceptions[i]=(string)array[i];
					}
					FtClientManager.GetClient(this.datastore, false).CombineMaps(targetFile, exceptions,bReconnect);
				} // End of else from arrayCount==0
				int workLeftSize=newMapCopyTestObjectsPage.GetWorkLeftSize();							
				UIFeedback.Worked(workLeftSize/2);
				if (newMapCopyTestObjectsPage.GetMakeMapAsDefault())
				{
					// Stored per datastore, in the one form that every reader expects.
					Rational.Test.Ft.VisualStudio.Project.Datastore.SetDefaultMapName(this.datastore, targetFile);
				}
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
