using System;

namespace Rational.Test.Ft.Services.Ide
{
	public class ScriptPropertyPageService
	{
		public ScriptPropertyPageService(string datastore, string script) { }
		public void SetScriptProperties(string superclass, string testdatapool) { throw new System.NotImplementedException(); }
		public string GetHelperSuperClass() { throw new System.NotImplementedException(); }
		public string GetDatapoolName() { throw new System.NotImplementedException(); }
		public string GetMapName() { throw new System.NotImplementedException(); }
		public string GetDefaultHelperSuperClass() { throw new System.NotImplementedException(); }
		public string GetIteratorClass() { throw new System.NotImplementedException(); }
		public void SetIteratorClass(string iteratorclass) { throw new System.NotImplementedException(); }
		public string GetDefaultDatapool() { throw new System.NotImplementedException(); }
	}
}
