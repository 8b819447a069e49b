using EnvDTE;

namespace Rational.Test.Ft.VisualStudio.Cm
{
	// This class performs the renaming for a visual basic file without an open editor.
	public class FileVBNoEditor : FileCommon, Rational.Test.Ft.Cm.IFileContent
	{
		public FileVBNoEditor(string sLocation) : base(sLocation)
		{
		}

		public void Update(string sOldName, string sNewName)
		{
			// Only the class name is renamed; no helper class and no namespace.
			ReplaceNoEditor(PackageName2ClassName(sOldName), PackageName2ClassName(sNewName));
		}
	}
}
