using System;
using System.Windows.Forms;

namespace Rational.Test.Ft.VisualStudio.Script
{
	/// <summary>
	/// Lets the user pick a folder, starting at the selected one.
	/// </summary>
	internal class FolderBrowser
	{
		private IntPtr owner;
		private string selectedFolder;
		private string title;
		private string message;

		public FolderBrowser(IntPtr owner, string selectedFolder, string title, string message)
		{
			this.owner = owner;
			this.selectedFolder = selectedFolder;
			this.title = title;
			this.message = message;
		}

		/// <summary>
		/// The chosen folder, or null when the dialog is cancelled.
		/// </summary>
		public string OpenDialog()
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				dialog.Description = title + Environment.NewLine + message;
				dialog.SelectedPath = selectedFolder;
				if (dialog.ShowDialog(Control.FromHandle(owner)) != DialogResult.OK)
					return null;
				return dialog.SelectedPath;
			}
		}
	}
}
