using System;
using System.Collections;
using System.IO;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Script.Impl;

namespace Rational.Test.Ft.Services.Ide
{
	public class DeleteActionService
	{
		public static void DeleteProject(string sPath, string parentDir, object isUnderCM, bool deleteUnderCM, Rational.Test.Ft.Services.Ide.IMessageDialog uiMessage) { throw new System.NotImplementedException(); }
		/// <summary>
		/// Deletes a script's file with its helper, definition and own assets; under source
		/// control, deleteUnderCM takes them out of it too.
		/// </summary>
		public static void DeleteScript(string scriptUID, string sPath, string scriptDS, bool deleteUnderCM, System.Text.StringBuilder scriptErrors, Rational.Test.Ft.Services.IActionMonitor uiFeedback)
		{
			ScriptDefinition definition = ScriptDefinition.Load(scriptDS, scriptUID);
			ArrayList files = new ArrayList { sPath };
			foreach (string asset in definition.GetScriptAssets(true))
				files.Add(Path.Combine(scriptDS, asset));
			foreach (string file in files)
				DeleteFile(file, scriptDS, deleteUnderCM, uiFeedback);
			DatastoreDefinition.Refresh(scriptDS);
		}

		/// <summary>
		/// Deletes a shared map; the scripts that used it are left without a map, each checked
		/// out first where it is under source control.
		/// </summary>
		public static void DeleteMap(object datastoreRelativeFileName, string sPath, string fileDS, bool deleteUnderCM, Rational.Test.Ft.Services.IActionMonitor uiFeedback, Rational.Test.Ft.Services.Ide.IMessageDialog uiMessage)
		{
			DeleteReferenced(DatastoreDefinition.Get(fileDS).GetObjectMapScripts((string)datastoreRelativeFileName), true, sPath, fileDS, deleteUnderCM, uiFeedback);
		}

		/// <summary>
		/// Deletes a shared datapool; the scripts that used it are left without a datapool.
		/// </summary>
		public static void DeleteDatapool(object datastoreRelativeFileName, string sPath, string fileDS, bool deleteUnderCM, Rational.Test.Ft.Services.IActionMonitor uiFeedback, Rational.Test.Ft.Services.Ide.IMessageDialog uiMessage)
		{
			DeleteReferenced(DatastoreDefinition.Get(fileDS).GetDatapoolScripts((string)datastoreRelativeFileName), false, sPath, fileDS, deleteUnderCM, uiFeedback);
		}

		private static void DeleteReferenced(IEnumerator scripts, bool map, string sPath, string fileDS, bool deleteUnderCM, Rational.Test.Ft.Services.IActionMonitor uiFeedback)
		{
			ArrayList names = new ArrayList();
			while (scripts.MoveNext())
				names.Add(scripts.Current);
			foreach (string name in names)
			{
				ScriptDefinition definition = ScriptDefinition.Load(fileDS, name);
				new CMScriptTransaction(definition).CheckoutIfNecessary("", true, false);
				if (map)
					definition.SetMapName(null);
				else
					definition.SetDatasetName(null);
				ScriptDefinition.Store(definition, fileDS, name);
			}
			DeleteFile(sPath, fileDS, deleteUnderCM, uiFeedback);
		}

		/// <summary>
		/// Deletes a file; deleteUnderCM also takes it out of source control.
		/// </summary>
		public static void DeleteFile(string sPath, string fileDS, bool deleteUnderCM, Rational.Test.Ft.Services.IActionMonitor uiFeedback)
		{
			if (deleteUnderCM)
				new CMFileTransaction(sPath).Remove(CMBaseTransaction.REMOVE_NOKEEP);
			else
				File.Delete(sPath);
		}

		/// <summary>
		/// Deletes a folder and all below it; deleteUnderCM also takes its files out of source
		/// control.
		/// </summary>
		public static void DeleteFolder(string sPath, string folderDS, bool deleteUnderCM, Rational.Test.Ft.Services.IActionMonitor uiFeedback)
		{
			foreach (string file in Directory.GetFiles(sPath, "*", SearchOption.AllDirectories))
				DeleteFile(file, folderDS, deleteUnderCM, uiFeedback);
			if (deleteUnderCM)
				new CMFileTransaction(sPath).Remove(CMBaseTransaction.REMOVE_KEEP);
			Directory.Delete(sPath, true);
		}
	}
}
