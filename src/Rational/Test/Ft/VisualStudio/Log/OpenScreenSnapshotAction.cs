/*
 * Opens the screen snapshot image stored in a given folder by passing its full path to
 * OperatingSystem.ShellExecute; Run does nothing when the folder has no snapshot file.
 */
using System.IO;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.VisualStudio.Log
{
	/// <summary>
	/// Summary description for OpenScreenSnapshotAction.
	/// </summary>
	public class OpenScreenSnapshotAction
	{
		private string folder;		
		public OpenScreenSnapshotAction(string folder)
		{
			this.folder = folder;
		}
		public void Run() {
			FileInfo snapshot = new FileInfo(folder+"\\rational_ft_screensnapshot.jpg");
			if (snapshot.Exists) {
				Rational.Test.Ft.Sys.OperatingSystem.ShellExecute(snapshot.FullName);
			}
		}

	}
}
