using System;

namespace Rational.Test.Ft.Services.Ide
{
	public class RenameAssetService
	{
		public RenameAssetService(string datastore, string script, bool isTestObject) { }
		public string ValidateAssetName(string assetOldName, string assetNewName) { throw new System.NotImplementedException(); }
		public void Rename(Rational.Test.Ft.Services.IActionMonitor uiFeedback, string assetOldName, string assetNewName) { throw new System.NotImplementedException(); }
	}
}
