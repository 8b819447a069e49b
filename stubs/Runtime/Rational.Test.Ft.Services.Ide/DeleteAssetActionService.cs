using System;
using System.Collections;
using System.IO;
using Rational.Test.Ft.Script.Impl;

namespace Rational.Test.Ft.Services.Ide
{
	/// <summary>
	/// Deletes assets of a script: test objects (from its definition, and from its private
	/// map), verification points (their baselines too) and its private datapool; the helper
	/// is written again.
	/// </summary>
	public class DeleteAssetActionService
	{
		private readonly string datastore;
		private readonly string scriptName;
		private ArrayList testObjects = new ArrayList();
		private ArrayList vps = new ArrayList();
		private string datapool;

		public DeleteAssetActionService(string datastore, string scriptName)
		{
			this.datastore = datastore;
			this.scriptName = scriptName;
		}

		public string GetScriptName() { return scriptName; }
		public void SetTestObjects(ArrayList names) { testObjects = names; }
		public void SetVPs(ArrayList names) { vps = names; }
		public void SetDatapool(string privateDatapool) { datapool = privateDatapool; }

		/// <summary>
		/// The names of the assets to delete, for the user to confirm.
		/// </summary>
		public object[] GetAssets()
		{
			ArrayList assets = new ArrayList(testObjects);
			assets.AddRange(vps);
			if (datapool != null)
				assets.Add(datapool);
			return assets.ToArray();
		}

		public void DeleteAssets(IActionMonitor monitor)
		{
			ScriptDefinition definition = ScriptDefinition.Load(datastore, scriptName);
			MapFile map = definition.IsPrivateMap() ? new MapFile(Path.Combine(datastore, definition.GetMapName())) : null;
			foreach (string name in testObjects)
			{
				if (map != null)
					map.Remove(definition.GetMapId(name));
				definition.RemoveTestObject(name);
				monitor.Worked(1);
			}
			foreach (string name in vps)
			{
				string file = definition.GetVpFileName(name);
				if (file != null)
					File.Delete(Path.Combine(datastore, file));
				definition.RemoveVp(name);
				monitor.Worked(1);
			}
			if (datapool != null)
				definition.RemovePrivateDatapool();
			if (map != null)
				map.Write();
			definition.Store();
			ScriptFiles.WriteHelper(definition, "vb");
		}
	}
}
