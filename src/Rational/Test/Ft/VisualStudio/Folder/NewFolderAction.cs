/*
 * Checks a test folder name for a language through ScriptDefinition; on a RationalTestException it
 * shows the error and then rethrows it so callers still see the failure.
 */
using EnvDTE;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Services.Cm.Implementations.File;
using Rational.Test.Ft.Script.Impl;

namespace Rational.Test.Ft.VisualStudio.Folder
{
	internal class NewFolderAction
	{
		public static void VerifyTestFolderName( string name, string lang )
		{
			try
			{
				ScriptDefinition.VerifyTestFolderName( name, lang );
			}
			catch ( RationalTestException cause )
			{
				new Dialogs.UIMessage( ).ShowThrowableAsError( cause );
				throw cause;
			}
		}
	}
}
