using EnvDTE;

namespace Rational.Test.Ft.VisualStudio.Cm
{
	// This class performs the renaming for a visual basic file.
	public class FileVB : FileCommon, Rational.Test.Ft.Cm.IFileContent
	{
		public FileVB(DTE dte) : base(dte)
		{
		}

		public void Update(string sOldName, string sNewName)
		{
			// Only the class name is renamed, then the active document is saved.
			Replace(PackageName2ClassName(sOldName), PackageName2ClassName(sNewName));
			Save();
		}
	}
}
