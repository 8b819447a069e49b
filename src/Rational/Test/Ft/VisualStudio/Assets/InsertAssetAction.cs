/*
 * Inserts a reference to a named test object or Vp into the script in the editor's active
 * document, using the CodeInsert method the isTestObject flag selects; a Vp is added with null as
 * its second argument.
 */
using System;

using Rational.Test.Ft.Services.Ide;
using Rational.Test.Ft.VisualStudio.Script;

using EnvDTE;

namespace Rational.Test.Ft.VisualStudio.Assets
{
	/// <summary>
	/// Action that inserts assets to script based on user input.
	/// </summary>
	class InsertAssetAction
	{
		private DTE dte;
		private string name;
		private bool isTestObject;

		public InsertAssetAction(DTE dte, string name, bool isTestObject)
		{
			this.dte = dte;
			this.name = name;
			this.isTestObject = isTestObject;
		}

		public void Run()
		{
			Document document = dte.ActiveDocument;
			if (this.isTestObject)
			{
				CodeInsert codeInsert = new CodeInsert(document);
				codeInsert.AddTestObjectToCurrentScript(this.name);
			}
			else
			{
				CodeInsert codeInsert = new CodeInsert(document);
				codeInsert.AddVpToCurrentScript(this.name, null);
			}
		}
	}
}
