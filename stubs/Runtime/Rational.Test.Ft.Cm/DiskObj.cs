using System;

namespace Rational.Test.Ft.Cm
{
	public class DiskObj
	{
		public DiskObj(object oldFilePath) { }
		public bool IsDirectory() { throw new System.NotImplementedException(); }
		public string GetName() { throw new System.NotImplementedException(); }
		public string GetDirectory() { throw new System.NotImplementedException(); }
		public bool Exists() { throw new System.NotImplementedException(); }
		public string GetPath() { throw new System.NotImplementedException(); }
		public int Length() { throw new System.NotImplementedException(); }
		public bool IsFile() { throw new System.NotImplementedException(); }
	}
}
