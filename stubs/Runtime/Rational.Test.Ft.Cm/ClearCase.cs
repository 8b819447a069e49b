using System;

namespace Rational.Test.Ft.Cm
{
	public class ClearCase
	{
		public static ClearCase GetInstance() { throw new System.NotImplementedException(); }
		public bool IsDynamicView(string sPath) { throw new System.NotImplementedException(); }
		public Rational.Test.Ft.Cm.ClearCaseState GetState(string sPath) { throw new System.NotImplementedException(); }
		public bool IsMasterOfBranch(object path, bool bUseCache) { throw new System.NotImplementedException(); }
		public void MastershipStatusChanged(object path, bool bAreWeTheMaster) { throw new System.NotImplementedException(); }
		public bool IsLatest(string sDirectory) { throw new System.NotImplementedException(); }
		public string[] GetCheckedOutReservedViewTags(string path) { throw new System.NotImplementedException(); }
		public void SetCMInterface(int arg0) { throw new System.NotImplementedException(); }
		public bool IsClearCaseRunning() { throw new System.NotImplementedException(); }
		public bool IsClearCaseInstalled() { throw new System.NotImplementedException(); }
		public void RequestMastership(string path) { throw new System.NotImplementedException(); }
		public void SetTypeIfNecessary(string path, string arg1) { throw new System.NotImplementedException(); }
	}
}
