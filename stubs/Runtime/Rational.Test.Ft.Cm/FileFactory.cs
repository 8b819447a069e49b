using System;
using System.Collections;

namespace Rational.Test.Ft.Cm
{
	/// <summary>
	/// The file makers registered by file suffix.
	/// </summary>
	public class FileFactory
	{
		private static FileFactory instance;
		private readonly Hashtable makers = new Hashtable();

		public static FileFactory GetInstance()
		{
			if (instance == null)
				instance = new FileFactory();
			return instance;
		}

		public void Register(string suffix, IFileMaker maker)
		{
			makers[suffix.ToLowerInvariant()] = maker;
		}

		/// <summary>
		/// Lets a file's content follow a new dotted name, through the maker of its suffix; the
		/// runtime changes files on disk, not in an editor.
		/// </summary>
		internal void Update(string file, string oldName, string newName)
		{
			IFileMaker maker = (IFileMaker)makers[Rational.Test.Ft.Util.FileManager.GetFileSuffix(file).ToLowerInvariant()];
			IFileContent content = maker == null ? null : maker.Instantiate(file, false);
			if (content != null)
				content.Update(oldName, newName);
		}
	}
}
