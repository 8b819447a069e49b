using System;

using EnvDTE;

using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Services;

using Rational.Test.Ft.Util;
using Rational.Test.Ft.Application;
namespace Rational.Test.Ft.VisualStudio.Cm
{
	// This class deals with the renaming of a script with an open editor.
	public class FileScript : FileCommon, IFileContent
	{
		public FileScript(DTE dte) : base(dte)
		{
		}
		
		/// <summary>
		/// Both old and new names are dotted package names; the class part comes after the last
		/// dot.
		/// </summary>
		public void Update(string sOldName, string sNewName)
		{
			// one replace operation for the class, one replace operation for the helper class.
			string sOldClass = PackageName2ClassName(sOldName);
			string sNewClass = PackageName2ClassName(sNewName);
			string sOldNamespace = PackageName2Namespace(sOldName);
			string sNewNamespace = PackageName2Namespace(sNewName);
			string sSuffixOfTheHelperClass = FileManager.GetHelperClassNameSuffix();

			Replace(sOldClass, sNewClass);
			// The helper class name is the class name plus the helper suffix, so it is renamed as
			// a separate word.
			Replace(sOldClass + sSuffixOfTheHelperClass, sNewClass + sSuffixOfTheHelperClass);
			
			// only do this if the namespace has been changed, otherwise leave as is.
			if (sOldNamespace != sNewNamespace)
			{
				// Moving from no namespace wraps the class in a new Namespace block; its closing
				// line is appended at the end of the file.
				if (sOldNamespace == "")
				{
					Replace("Public Class", "Namespace " + sNewNamespace + "\nPublic Class");
					Append("\nEnd Namespace");
				} 
				else if (sNewNamespace == "")
				{

					// Moving to no namespace deletes both the opening and the closing namespace
					// lines.
					Replace("Namespace " + sOldNamespace, "");
					Replace("End Namespace", "");
				}
				else
				{
					// this replaces all instances of the old namespace with the new namespace.
					Replace(sOldNamespace, sNewNamespace);
				}
			}
			// Saves the active document, so it must still be the renamed script.
			Save();
		}
	}
}
