/*
 * Wizard page on which the user names a new script and chooses its folder. When shown, it reads
 * the datastore and target from its NewScriptWizard, picks the title and image for an empty or a
 * recorded script, and proposes the first numbered default name that has no .vb file yet. Its
 * control calls ValidatePage on every text change. ValidatePage finds the enclosing datastore by
 * walking up from the location, checks the name, and sets scriptFile only when every check passes.
 * Each failure is reported through SetErrorMessage and ends validation. CreateMessage turns
 * exceptions into display text.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.IO;

using Rational.Test.Ft.Ui.WizardDialog;
using Rational.Test.Ft.VisualStudio.Dialogs;
using Rational.Test.Ft.Datapool;
using Rational.Test.Ft;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Ui;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Script
{
	public class NewScriptPage : WizardPage
	{
		private NewScriptPageControl pageControl;
		private string datastore, scriptFile, scriptName, location;
		private FtDebug debug = new FtDebug("NewScriptPage");
		
		public NewScriptPage()
		{
			this.pageControl = new NewScriptPageControl(this);
			SetControl(pageControl);
		}
		public override void SetVisible(bool visible)
		{
			// All setup happens only when the page is shown; hiding it does nothing.
			if(visible)
			{
				NewScriptWizard wizard = (NewScriptWizard)GetWizard();
				this.datastore = wizard.GetDatastore();
				// Trailing backslashes are trimmed, so the joins below add exactly one separator.
				this.location = wizard.GetTarget().TrimEnd(new char[]{'\\'});
				String browseDialogTitle = Message.Fmt("vs.newscriptpage.browsetitle");
				String browseDialogMessage = Message.Fmt("vs.newscriptpage.browsedesc");
				pageControl.SetParams(browseDialogTitle, browseDialogMessage);
				if(wizard.GetCreateEmpty())
				{
					if(FtDebug.DEBUG)
					{
						debug.debug("Create empty script ");
					}
					SetTitle(Message.Fmt("vs.newscriptwizard.create_new_script_wiz_title"));
					SetDescription(Message.Fmt("vs.newscriptwizard.create_new_script_wiz_desc"));
					SetImage(2);
				}
				else
				{
					SetTitle(Message.Fmt("vs.newscriptwizard.record_new_script_wiz_title"));
					SetDescription(Message.Fmt("vs.newscriptwizard.record_new_script_wiz_desc"));
					SetImage(9);
				}
				pageControl.buttonBrowse.Text = Message.Fmt("vs.newscriptpage.browse");
				pageControl.scriptNameLabel.Text = Message.Fmt("vs.newscriptpage.script_name_label");
				pageControl.scriptLocationLabel.Text = Message.Fmt("vs.newscriptpage.script_location_label");
				int index = 0;
				String scriptName = null;
				bool locked = true;
				// Indexes are tried from 1 upward until no matching .vb file exists, so if the
				// names for indexes 1 and 2 are taken, the name for index 3 is shown.
				while(locked)
				{
					index++;
					scriptName = Message.Fmt("vs.newscriptpage.default_script_name", index);
					locked = File.Exists(location + "\\" + scriptName + ".vb");
				}
				pageControl.scriptNameField.Text = scriptName;
				pageControl.scriptLocationField.Text = location;
			}
		}
		public override void PerformHelp()
		{
			rational_ide.GetIDE().OpenHelp("SelectNewScriptAssetsPage.htm");
		}
		public String GetScriptFile()
		{
			return scriptFile;
		}
		/// <summary>
		/// Returns the datastore from the last ValidatePage, or from SetVisible if validation has
		/// not run.
		/// </summary>
		public String GetDatasote()
		{
			return datastore;
		}
		public void ValidatePage()
		{
			// The old error is cleared first; each check below sets one message and returns,
			// leaving scriptFile at its previous value.
			SetErrorMessage(null);
			string location = pageControl.GetLocation();
			string suffix = FileManager.GetScriptLanguageSuffix("vb");
			try
			{
				DirectoryInfo entered = new DirectoryInfo(location);
				// The datastore is reset so that a location outside any datastore cannot keep one
				// found earlier.
				this.datastore = null;
				try
				{
					// The location and then each parent are tried in turn, and the nearest
					// existing valid datastore wins; for "C:\ds\a\b" with "C:\ds" valid, the
					// datastore is "C:\ds".
					while (entered != null)
					{
						if (entered.Exists && DatastoreDefinition.IsValidDatastore(entered.FullName))
						{
							this.datastore = entered.FullName;
							break;
						}
						entered = entered.Parent;
					}
				}
				catch (Exception)
				{
					// Any exception while walking up counts as no datastore found.
					datastore = null;
				}

				// With no datastore found, the location is refused.
				if (datastore == null)
				{
					SetErrorMessage(Message.Fmt("datastore.invalid", location));
					return;
				}
			}
			catch(Exception exc)
			{
				SetErrorMessage(CreateMessage(exc));
				return;
			}
			try
			{
				scriptName = pageControl.GetScriptName();
				// Dots are refused here before the name reaches ScriptDefinition.VerifyScriptName.
				if(scriptName.IndexOf('.') != -1)
				{
                    string msg = Message.Fmt("newscriptaction.hasdot");
					SetErrorMessage(msg);
					return;
				}
				ScriptDefinition.VerifyScriptName(scriptName, suffix);
			}
			catch(Exception exc)
			{
				SetErrorMessage(CreateMessage(exc));
				return;
			}
			// This is reached only after every check passes; location "C:\ds\a" and name "Test1"
			// give "C:\ds\a\Test1." plus the language suffix.
			scriptFile = location + "\\" + scriptName + "." + suffix;
		}
		/// <summary>
		/// For a remote exception, the nested message is used, prefixed with the nested exception
		/// name when that name is outside "com.rational." or the message is empty; any other
		/// non-Rational exception, or one with an empty message, uses its full ToString.
		/// </summary>
		private static String CreateMessage(Exception exc)
		{
			string msg = exc.Message;
			if(exc is RationalTestRemoteException)
			{
				String nested = ((RationalTestRemoteException)exc).GetNestedExceptionName();
				msg = ((RationalTestRemoteException)exc).GetNestedExceptionMessage();
				if(!nested.StartsWith("com.rational.") || msg == null || msg.Equals(""))
					msg = nested + "\r\n" + msg;
			}
			else if(!(exc is RationalTestException) || msg == null || msg.Equals(""))
				msg = exc.ToString();
			return msg;
		}
	}
}
