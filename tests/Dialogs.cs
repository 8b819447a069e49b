using System;
using System.Windows.Forms;

namespace Tests
{
	/// <summary>
	/// Answers the modal dialogs that a job opens, through their own controls: a timer on the
	/// test's thread ticks inside the dialog's loop, reads the dialog and presses a button.
	/// </summary>
	internal static class Dialogs
	{
		/// <summary>
		/// Set while an answer waits in the dialog's loop for the dialog to change.
		/// </summary>
		public static bool Busy;

		/// <summary>
		/// Runs the job, pressing the button of that text (or running press) on each dialog that
		/// opens; gives the texts of the dialogs seen.
		/// </summary>
		public static string Answer(Action job, params object[] answers)
		{
			string seen = "";
			string unexpected = "";
			int next = 0;
			bool pending = false;
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				if (pending || Busy)
					return;
				// The newest dialog is answered first: one that a dialog's answer opens is on top.
				for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
				{
					Form form = Application.OpenForms[i];
					// The progress window runs on a thread of its own and is not answered.
					if (!form.Modal || !form.Visible || form.GetType().Name.StartsWith("UIFeedback"))
						continue;
					// A dialog beyond the expected ones is closed and reported.
					object answer = next < answers.Length ? answers[next] : (Action<Form>)delegate (Form extra) { unexpected += Texts(extra) + "\n"; extra.DialogResult = DialogResult.Cancel; };
					next++;
					MethodInvoker respond = delegate
					{
						pending = false;
						seen += Texts(form) + "\n";
						if (answer is Action<Form>)
							((Action<Form>)answer)(form);
						else
							Press(form, (string)answer);
					};
					// Answered from the dialog's own loop, after this tick, so that a dialog which the
					// answer opens is answered by a later tick.
					pending = true;
					form.BeginInvoke(respond);
					return;
				}
			};
			timer.Start();
			try
			{
				job();
			}
			finally
			{
				timer.Stop();
				timer.Dispose();
			}
			if (unexpected.Length > 0)
				throw new InvalidOperationException("Unexpected dialog: " + unexpected);
			return seen;
		}

		/// <summary>
		/// The "Please wait..." windows that are open.
		/// </summary>
		public static int ProgressWindows()
		{
			int count = 0;
			foreach (Form form in Application.OpenForms)
				if (form.Visible && form.GetType().Name.StartsWith("UIFeedback"))
					count++;
			return count;
		}

		public static void Press(Control parent, string text)
		{
			Button button = Find<Button>(parent, delegate (Button b) { return b.Text.Replace("&", "") == text.Replace("&", ""); });
			if (button == null)
				throw new InvalidOperationException("No button " + text + " in " + Texts(parent));
			button.PerformClick();
		}

		public static T Find<T>(Control parent, Predicate<T> match) where T : Control
		{
			foreach (Control control in parent.Controls)
			{
				if (control is T && match((T)control))
					return (T)control;
				T found = Find<T>(control, match);
				if (found != null)
					return found;
			}
			return null;
		}

		public static string Texts(Control parent)
		{
			string texts = parent.Text;
			// Mono's message box draws its message itself rather than in a label.
			System.Reflection.FieldInfo message = parent.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			if (message != null)
				texts += " | " + message.GetValue(parent);
			foreach (Control control in parent.Controls)
				texts += " | " + Texts(control);
			return texts;
		}
	}
}
