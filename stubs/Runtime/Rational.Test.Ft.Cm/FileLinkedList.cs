using System;

namespace Rational.Test.Ft.Cm
{
	/// <summary>
	/// The files of a source-control operation, as DiskObj.
	/// </summary>
	public class FileLinkedList : System.Collections.ArrayList
	{
		/// <summary>
		/// Drops the files of a kind: a FileManager kind, 8 for the files that are not under
		/// source control, or 9 for the folders.
		/// </summary>
		public void Filter(int kind)
		{
			for (int i = Count - 1; i >= 0; i--)
			{
				DiskObj file = (DiskObj)this[i];
				if (kind == 9 ? file.IsDirectory() : kind == 8 ? !ClearCase.GetInstance().IsElement(file.GetPath()) : Rational.Test.Ft.Util.FileManager.GetFileType(Rational.Test.Ft.Util.FileManager.GetFileSuffix(file.GetPath())) == kind)
					RemoveAt(i);
			}
		}

		/// <summary>
		/// Drops the empty files.
		/// </summary>
		public void FilterZeroSize()
		{
			for (int i = Count - 1; i >= 0; i--)
				if (((DiskObj)this[i]).IsFile() && ((DiskObj)this[i]).Length() == 0)
					RemoveAt(i);
		}
	}
}
