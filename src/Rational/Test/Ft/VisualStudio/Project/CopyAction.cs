/*
 * Copies a script through a CM script transaction, or a plain file through a CM file transaction,
 * to a new path, then calls CloseActive on a new Automation object. StateCache stays enabled for
 * the whole copy, and the UI feedback ends in the finally block.
 */
using System;
using System.Windows.Forms;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.VisualStudio.Dialogs;
using Rational.Test.Ft.VisualStudio.Cm;
using Rational.Test.Ft.Script.Impl;
using EnvDTE;

namespace Rational.Test.Ft.VisualStudio.Project 
{
	/// <summary>
	/// This action implements the Save As command in VS.NET. It is performed only on scripts
	/// (copied together with their assets) and on plain files; other types are refused.
	/// </summary>
	internal class CopyAction : BaseAction
	{
		private string oldFilePath;
		private string newFilePath;
		private int type;
		private PathUtil m_util = new PathUtil();

		public CopyAction(string oldFilePath, string newFilePath, int type) {
			this.oldFilePath = oldFilePath;
			this.newFilePath = newFilePath;
			this.type = type;
		}

		public bool Run() {
			UIFeedback uiFeedback = new UIFeedback();
			try {
				// Disabled again in the finally block, so the cache is switched off on every exit,
				// including the early false return for other types.
				StateCache.GetInstance().Enable();

				if (type == SCRIPT) {
					ScriptDefinition oldScriptDef = m_util.GetScriptDefinitionFromScriptFileName(oldFilePath);

					CMScriptTransaction scriptTransaction = new CMScriptTransaction(oldScriptDef, uiFeedback);
					// The id handed to CopyTo comes from newFilePath, taken relative to the old
					// script's datastore.
					string oldUID = m_util.StripExtension(m_util.GetDatastoreRelativeFileName(oldScriptDef.GetDatastore(), newFilePath));
					oldUID = m_util.ConvertSlashToDot(oldUID);
					scriptTransaction.CopyTo(oldUID, newFilePath);
				} else if (type == FILE) {
					CMFileTransaction fileTransaction = new CMFileTransaction(oldFilePath);
					fileTransaction.CopyTo(newFilePath);
				} else {
					// Nope!
					return false;
				}
				Automation autom = new Automation();
				autom.CloseActive(true);
			} catch (ClearCaseException e) {
				string msg = e.Message;
				if ( msg != null && msg.Length > 0 ) {
					MessageBox.Show(msg);
				}
				return false;
			} finally {
				uiFeedback.Done();
				StateCache.GetInstance().Disable();

			}
			return true;

		}
	}
}
