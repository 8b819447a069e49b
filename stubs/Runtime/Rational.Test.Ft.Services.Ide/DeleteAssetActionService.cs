using System;

namespace Rational.Test.Ft.Services.Ide
{
	public class DeleteAssetActionService
	{
		public DeleteAssetActionService(string datastore, string scriptName) { }
		public void SetTestObjects(System.Collections.ArrayList selectedTestObjectNames) { throw new System.NotImplementedException(); }
		public void SetVPs(System.Collections.ArrayList selectedVPNames) { throw new System.NotImplementedException(); }
		public void SetDatapool(string selectedPrivateDatapool) { throw new System.NotImplementedException(); }
		public object[] GetAssets() { throw new System.NotImplementedException(); }
		public string GetScriptName() { throw new System.NotImplementedException(); }
		public void DeleteAssets(Rational.Test.Ft.Services.IActionMonitor uiFeedback) { throw new System.NotImplementedException(); }
	}
}
