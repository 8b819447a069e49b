using System;
using System.IO;

namespace Rational.Test.Ft.Cm
{
	public class DiskObj
	{
		private readonly string path;

		public DiskObj(object oldFilePath) { path = oldFilePath == null ? null : oldFilePath.ToString(); }
		public bool IsDirectory() { return Directory.Exists(path); }

		/// <summary>
		/// The file or folder's own name, without its folder.
		/// </summary>
		public string GetName() { return Path.GetFileName(path.TrimEnd('\\', '/')); }

		/// <summary>
		/// The folder that holds it; null for a root.
		/// </summary>
		public string GetDirectory() { return Path.GetDirectoryName(path.TrimEnd('\\', '/')); }
		public bool Exists() { return File.Exists(path) || Directory.Exists(path); }
		public string GetPath() { return path; }
		public int Length() { return File.Exists(path) ? (int)new FileInfo(path).Length : 0; }
		public bool IsFile() { return File.Exists(path); }
		public override string ToString() { return path; }
	}
}
