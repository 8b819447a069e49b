using System;
using Rational.Test.Ft.Script.Impl;

namespace Rational.Test.Ft.Cm
{
	public class CMFileTransaction : CMBaseTransaction
	{
		public CMFileTransaction(string oldFilePath) { files.Add(oldFilePath); }
		/// <summary>
		/// Moves the file or folder to a path; an element of source control keeps its state.
		/// </summary>
		public void RenameToAbsolute(string dest)
		{
			foreach (string file in files)
				Move(file, dest);
		}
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
		/// <summary>
		/// Copies the file; in a datastore, its content follows the copy's dotted name through
		/// the file maker of its suffix.
		/// </summary>
		public void CopyTo(string newFilePath)
		{
			PathUtil util = new PathUtil();
			foreach (string file in files)
			{
				System.IO.File.Copy(file, newFilePath, true);
				string datastore = util.GetDatastoreFromFileName(newFilePath);
				if (datastore != null)
					FileFactory.GetInstance().Update(newFilePath, ScriptDefinition.Dotted(util.GetDatastoreRelativeFileName(datastore, file)), ScriptDefinition.Dotted(util.GetDatastoreRelativeFileName(datastore, newFilePath)));
			}
		}
	}
}
