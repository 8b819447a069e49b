using System;
using System.Collections;
using System.IO;

namespace Rational.Test.Ft.Cm
{
	/// <summary>
	/// A source-control operation on a list of files named below one folder.
	/// </summary>
	public class CMListTransaction : CMBaseTransaction
	{
		private readonly string folder;

		public CMListTransaction(string datastore, Rational.Test.Ft.Services.IActionMonitor uiFeedback) { folder = datastore; }

		public void MakeListFromPaths(IEnumerator enumerator)
		{
			while (enumerator.MoveNext())
				files.Add(Path.Combine(folder, (string)enumerator.Current));
		}

		/// <summary>
		/// Renames the listed files, one for one, to the names that the enumerator gives below
		/// the same folder, or a single one to a path; an element of source control keeps its
		/// state under the new name.
		/// </summary>
		public void RenameTo(object newFilePath)
		{
			IEnumerator names = newFilePath is string ? new string[] { (string)newFilePath }.GetEnumerator() : (IEnumerator)newFilePath;
			foreach (string file in files)
			{
				names.MoveNext();
				string renamed = Path.Combine(folder, (string)names.Current);
				Move(file, renamed);
			}
		}

		public CMListTransaction(Rational.Test.Ft.Services.IActionMonitor feedback) { }
	}
}
