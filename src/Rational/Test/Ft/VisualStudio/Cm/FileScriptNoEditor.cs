using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Services;

using Rational.Test.Ft.Util;
using Rational.Test.Ft.Application;
namespace Rational.Test.Ft.VisualStudio.Cm
{
	// This class deals with the renaming of a script without an open editor.
	public class FileScriptNoEditor : FileCommon, IFileContent
	{
		public FileScriptNoEditor(string sFileName) : base(sFileName)
		{
		}
		
		public void Update(string sOldName, string sNewName)
		{
			// one replace operation for the class, one replace operation for the helper class.
			string sOldClass = PackageName2ClassName(sOldName);
			string sNewClass = PackageName2ClassName(sNewName);
			string sSuffixOfTheHelperClass = FileManager.GetHelperClassNameSuffix();

			// Rewrites the file on disk; the namespace is never changed on this path.
			ReplaceNoEditor(sOldClass, sNewClass);
			ReplaceNoEditor(sOldClass + sSuffixOfTheHelperClass, sNewClass + sSuffixOfTheHelperClass);
			// Save only acts with an editor, so here it does nothing; the file was already
			// written.
			Save();
		}
	}
}
