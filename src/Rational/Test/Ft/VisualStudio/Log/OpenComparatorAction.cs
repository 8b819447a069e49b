using Rational.Test.Ft.Util;
namespace Rational.Test.Ft.VisualStudio.Log
{
    using System.IO;
    using Rational.Test.Ft.Vp;
    using Rational.Test.Ft.Vp.Impl;
    using Rational.Test.Ft.Services;
    using Rational.Test.Ft.VisualStudio.Dialogs;
    using Rational.Test.Ft.Services.Ide;
    using EnvDTE;	

	/// <summary>
	/// This class opens the comparator window. If we know the file name to
	/// compare then it will directly open comparator , else choose the 
	/// vp selection dialog for comparison.
	/// </summary>
    public class OpenComparatorAction 
	{
		/// <summary>
		/// Either a file or a folder path. Run decides which from its attributes.
		/// </summary>
		private string fileSystemItem;

		/// <summary>
		/// Constructor for OpenComparatorAction.
		/// Takes a filesystem object path(could be a folder/file) to
		/// know which file to compare or list all the files which can
		/// be compared.
		/// </summary>
		public OpenComparatorAction(
			string fileSystemItem) 
		{
			this.fileSystemItem = fileSystemItem;
		}

		/// <summary>
		/// Opens the comparator for the selected file, or for the only
		/// verification point in the selected folder; when the folder holds
		/// several, lets the user choose one in a dialog.
		/// </summary>
		public void Run()
		{
			FileInfo fileSelected = new FileInfo(fileSystemItem); 
			// Figure out if the fileSystemItem is a file or folder
			FileAttributes fileAttributes = 
				fileSelected.Attributes;

			// A folder is searched for actual verification point files. A file is opened directly.
			if((fileAttributes & FileAttributes.Directory) != 0) 
			{ 
				// It's a folder only, list all the files and query the user 
				// to select one of the affected files these can be files
				// which can be opened in the comparator
				string[] files = VPManager.GetActualVPs(
					fileSystemItem);
				// A null or empty result ends the action without any message.
				if(files==null) 
				{
					return;
				}
				// Get the total number of VP's under this folder
				int countVPFiles = files.Length;
				if(countVPFiles == 0) 
				{
					return;
				}
				// If there is only one file which can be compared then open that
				// file directly in the comparator else list all the files in dialog
				// and ask the user to select the file to comapre
				if(countVPFiles == 1)
				{
					OpenComparator(fileSystemItem,files[0]);
				}
				else 
				{
					using (OpenComparatorDialog dlg = new OpenComparatorDialog(
						fileSystemItem))
						dlg.ShowDialog();
				}
			}
			else 
			{ 
				// It's a file, open the corresponding file if we know the corresponding
				// file type
				OpenComparator(fileSelected.Directory.FullName,fileSelected.Name);
			}
		}
		/// <summary>
		/// This is the method which actually opens the comparator window
		/// </summary>
		/// <param name="folder">folder in which the VP file is located</param>
		/// <param name="file">the name of the file</param>
		public static void OpenComparator(string folder, string file) 
		{
			// Call the Open VP in Comparator with the
			// needed information
			VPComparatorService.OpenComparator(LogManager.GetDatastoreFromLog(
				new DirectoryInfo(folder).Parent.FullName),
				folder,
				file,
				new UIMessage(),
				rational_ide.GetIDE());
		}
	}
}
