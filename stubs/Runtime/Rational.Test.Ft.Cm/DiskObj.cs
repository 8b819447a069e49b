using System;

namespace Rational.Test.Ft.Cm
{
	public class DiskObj
	{
		private readonly string path;

		public DiskObj(object oldFilePath) { path = oldFilePath.ToString(); }
		public bool IsDirectory() { return System.IO.Directory.Exists(path); }

		/// <summary>
		/// The file or folder's own name, without its folder.
		/// </summary>
		public string GetName() { return System.IO.Path.GetFileName(path.TrimEnd('\\', '/')); }
		public string GetDirectory() { throw new System.NotImplementedException(); }
		public bool Exists() { throw new System.NotImplementedException(); }
		public string GetPath() { throw new System.NotImplementedException(); }
		public int Length() { throw new System.NotImplementedException(); }
		public bool IsFile() { throw new System.NotImplementedException(); }
	}
}
