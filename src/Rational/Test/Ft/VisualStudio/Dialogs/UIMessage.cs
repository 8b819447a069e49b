/*
 * Implements the IDE message-dialog interface with Windows Forms. Questions and warnings use
 * MessageBox with the tool title. Errors use the error title. Both titles are loaded once per
 * instance through Message.Fmt. A yes/no question that carries details goes through
 * MessageDetailDialog. A warning with a check box goes through MessageCheckDialog, and a boolean
 * in the PreferenceStore keeps a warning the user has ticked from showing again. Exceptions are
 * turned into text by CreateMessage and then shown either as a plain error or through
 * ErrorMessageDialog.
 */
using System;
using System.Windows.Forms;
using EnvDTE;
using Rational.Test.Ft.Services.Ide;
using Rational.Test.Ft.Util;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Dialogs
{
	internal class UIMessage : Rational.Test.Ft.Services.Ide.IMessageDialog
	{
		/// <summary>
		/// caption box title
		/// </summary>
		private readonly string TOOL_TITLE = Message.Fmt( "ide.tool_title" );
		/// <summary>
		/// error box title
		/// </summary>
		private readonly string TOOL_ERROR_TITLE = Message.Fmt( "ide.error_title" );

		public UIMessage() 
		{
		}

        /// <summary>
        /// These return the DialogResult constants, so callers can compare the result of
        /// AskYesNoCancelQuestion without referencing Windows Forms themselves.
        /// </summary>
        public DialogResult YES() { return System.Windows.Forms.DialogResult.Yes; }
        public DialogResult NO() { return System.Windows.Forms.DialogResult.No;   }
        public DialogResult CANCEL() { return System.Windows.Forms.DialogResult.Cancel; }
        public DialogResult ABORT() { return System.Windows.Forms.DialogResult.Abort;  }

        #region IMessageDialog members
        /// <summary>
        /// The box has OK and Cancel buttons, and the method returns true only for OK. Cancel,
        /// Escape or closing the box returns false.
        /// </summary>
        public bool AskYesCancelQuestion(string message) 
		{
			return ( System.Windows.Forms.DialogResult.OK == System.Windows.Forms.MessageBox.Show( message, TOOL_TITLE, 
				System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question ));
		}

        public DialogResult AskYesNoCancelQuestion(string message)
		{
			return System.Windows.Forms.MessageBox.Show( message, TOOL_TITLE, 
				System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question );
		}

		public bool AskYesNoQuestion(string message)
		{
			return ( System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show( message, TOOL_TITLE, 
				System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question ));
		}

		/// <summary>
		/// The details are added as list items in array order and shown through each item's
		/// ToString. The using block disposes the dialog once it closes. The method returns true
		/// only for Yes. No and Escape both give DialogResult.No, so they return false.
		/// </summary>
		public bool AskYesNoQuestion(string message, object[] details)
		{
            Rational.Test.Ft.VisualStudio.Dialogs.MessageDetailDialog dlg = new Rational.Test.Ft.VisualStudio.Dialogs.MessageDetailDialog();
			dlg.buttonYes.Text = Util.Message.Fmt( "vs.messagedetaildialog.yes" );
			dlg.buttonNo.Text = Util.Message.Fmt( "vs.messagedetaildialog.no" );
			dlg.Text = TOOL_TITLE;
			dlg.listDetails.Items.AddRange(details);
			dlg.labelMessage.Text = message;
			using (dlg)
				return ( System.Windows.Forms.DialogResult.Yes == dlg.ShowDialog() );
		}

		/// <summary>
		/// The setting names a boolean preference. While it is false, the warning is shown each
		/// time. If the user ticks the box, true is stored and later calls show nothing. Leaving
		/// the box unticked does not change the setting.
		/// </summary>
		public void ShowCheckWarning(string message, string checkMessage, string setting)
		{
			PreferenceStore ps = PreferenceStore.GetPreferenceStore();
			if( !ps.GetBoolean( setting ) )
			{
                if (MessageCheckDialog.OpenCheckInformation(TOOL_TITLE, checkMessage, message))
				{
					ps.SetValue( setting, true );
				}
			}
		}

		public void ShowWarning(string message)
		{
			System.Windows.Forms.MessageBox.Show( message, TOOL_TITLE, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
		}

		public void ShowError(string message)
		{
			System.Windows.Forms.MessageBox.Show( message, TOOL_ERROR_TITLE, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand );
		}

		public void ShowThrowableAsError(System.Exception t)
		{
			ShowError( CreateMessage(t) );
		}

	 	/// <summary>
	 	/// The detail text goes to ErrorMessageDialog together with the error title.
	 	/// </summary>
	 	public void ShowErrorDetail(string message, string messageDetail)
		{
		 	new ErrorMessageDialog().Show( message, messageDetail, TOOL_ERROR_TITLE );
		}

        /// <summary>
        /// The exception's text from CreateMessage is used as the detail, under the caller's
        /// summary message.
        /// </summary>
        public void ShowThrowableAsErrorDetail(string message, System.Exception t)
		{
		 	ShowErrorDetail( message, CreateMessage(t) );
		}

		/// <summary>
		/// create the tool message based on exception type.
		/// </summary>
		private string CreateMessage(System.Exception exc)
		{
			// For remote exceptions the nested message is used. The nested type name is prefixed
			// when the type is outside com.rational. or the message is empty. For example, "a.B"
			// with "failed" gives "a.B\r\nfailed".
			string message = exc.Message;
			if( exc is RationalTestRemoteException )
            {
                string nestedname = ((RationalTestRemoteException)exc).GetNestedExceptionName();
				message = ((RationalTestRemoteException)exc).GetNestedExceptionMessage();
                // Sometimes the original exception is nested in other, non-Rational Test exceptions.
                // Check for those special cases
                if (!nestedname.StartsWith("com.rational.") || message == null || message.Equals(""))
                {
                    message = nestedname + "\r\n" + message;
                }
            }
			else if( !(exc is RationalTestException) || message == null || message.Equals("") )
	 		{
				// A non-Rational exception, or a Rational one whose message is null or empty,
				// gives its full ToString text, which includes the type name. A
				// RationalTestException with a message gives only that message.
				message = exc.ToString();
			}
			return message;
		}

		#endregion
	}
}
