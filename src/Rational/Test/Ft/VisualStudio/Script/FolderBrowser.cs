using System;

namespace Rational.Test.Ft.VisualStudio.Script
{
	public class FolderBrowser
	{
		public FolderBrowser(System.IntPtr handle, string selectedFolder, string browseDialogTitle, string browseDialogMessage) { }
		public string OpenDialog() { throw new System.NotImplementedException(); }
	}
}
