using System;

namespace Rational.Test.Ft.Cm
{
	public class CMFileTransaction : CMBaseTransaction
	{
		public CMFileTransaction(string oldFilePath) { files.Add(oldFilePath); }
		public void RenameToAbsolute(string dest) { throw new System.NotImplementedException(); }
		public CMFileTransaction(string oldFilePath, Rational.Test.Ft.Services.IActionMonitor uiFeedback) : this(oldFilePath) { }

		/// <summary>
		/// Gives the file a new name in its folder, keeping its suffix; an element of source
		/// control keeps its state under the new name.
		/// </summary>
		public void RenameTo(string basename)
		{
			foreach (string file in files)
			{
				string renamed = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(file), basename + System.IO.Path.GetExtension(file));
				Move(file, renamed);
			}
		}
		public void CopyTo(string newFilePath) { throw new System.NotImplementedException(); }
	}
}
