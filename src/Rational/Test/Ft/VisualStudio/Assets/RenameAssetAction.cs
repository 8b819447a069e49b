using System;

using Rational.Test.Ft.Services.Ide;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.VisualStudio.Cm;
using Rational.Test.Ft.VisualStudio.Dialogs;

using EnvDTE;

namespace Rational.Test.Ft.VisualStudio.Assets
{
	class RenameAssetAction
	{
		private DTE dte;
		private RenameAssetService 	renameAssetService;
		private bool					isTestObject;
		private string					scriptFile;
		

		public RenameAssetAction(DTE dte, string datastore, string script, bool isTestObject)
		{
			this.dte = dte;
			this.isTestObject = isTestObject;
			this.scriptFile = FileManager.GetScriptFile(datastore, script, "vb");
			this.renameAssetService = new RenameAssetService(datastore, script, isTestObject);
		}

		/// <summary>
		/// Rename the asset from assetOldName to assetNewName. Makes sure that the new asset
		/// doesn't exist, that characters are valid.
		/// 
		/// Updates the script, opening it in the editor, and finally updates the assets view.
		/// </summary>
		/// <param name="assetOldName">The old asset name.</param>
		/// <param name="assetNewName">The new asset name.</param>
		public void RenameAsset(string assetOldName, string assetNewName)
		{
			string errorMessage = this.renameAssetService.ValidateAssetName(assetOldName, assetNewName);
			if (errorMessage != null)
			{
				new UIMessage().ShowError(errorMessage);
				throw new RationalTestException(errorMessage);
			}
			UIFeedback uiFeedback = new UIFeedback();
			try
			{
				this.renameAssetService.Rename(uiFeedback, assetOldName, assetNewName);
				if (isTestObject)
				{
					// We're assuming that the alias starts off with the same name.
					this.Replace(assetOldName + "(", assetNewName + "(");
				}
				else
				{
					this.Replace(assetOldName + "VP(", assetNewName + "VP(");
				}

				//
				// Refresh the source control status
				//
				Automation automation = new Automation();
				automation.SourceCodeControlRefreshStatus();				
			}
			finally 
			{
				uiFeedback.Done();
			}
		}

		private void Replace(string searchString, string newString)
		{
			// The script is opened, or activated where it is open already, so that its own calls
			// are the ones renamed whichever document was active.
			this.dte.ItemOperations.OpenFile(this.scriptFile, Constants.vsViewKindTextView);
			Document document = this.dte.ActiveDocument;
			TextDocument textDocument = (TextDocument)document.Object("TextDocument");
			if (textDocument != null)
			{
				TextRanges textRanges = null;
				textDocument.ReplacePattern(searchString, newString, (int)vsFindOptions.vsFindOptionsMatchWholeWord, ref textRanges);
				// The active document is saved straight after the replace, so the script and the
				// renamed asset stay in step on disk.
				document.Save(document.FullName);
			}
		}

	}
}
