using System;

namespace Rational.Test.Ft.Cm
{
	public class CMFileTransaction : CMBaseTransaction
	{
		public CMFileTransaction(string oldFilePath) { files.Add(oldFilePath); }
		public void RenameToAbsolute(string dest) { throw new System.NotImplementedException(); }
		public CMFileTransaction(string oldFilePath, Rational.Test.Ft.Services.IActionMonitor uiFeedback) : this(oldFilePath) { }
		public void RenameTo(string basename) { throw new System.NotImplementedException(); }
		public void CopyTo(string newFilePath) { throw new System.NotImplementedException(); }
	}
}
