using System;
using System.Windows.Forms;

namespace Rational.Test.Ft.Ui.WizardDialog
{
	/// <summary>
	/// One page of a wizard: its control, title, description, image and error message, and
	/// whether it is complete.
	/// </summary>
	public class WizardPage
	{
		private bool complete = true;

		internal Wizard Wizard { get; set; }
		internal Control Control { get; private set; }
		internal string Title { get; private set; }
		internal string Description { get; private set; }
		internal string ErrorMessage { get; private set; }
		internal int Image { get; private set; }

		public Wizard GetWizard() { return Wizard; }
		public bool IsPageComplete() { return complete; }

		public void SetControl(Control control) { Control = control; }
		public void SetTitle(string title) { Title = title; Changed(); }
		public void SetDescription(string description) { Description = description; Changed(); }

		/// <summary>
		/// A page that shows an error is incomplete; clearing the error completes it.
		/// </summary>
		public void SetErrorMessage(string message)
		{
			ErrorMessage = message;
			complete = string.IsNullOrEmpty(message);
			Changed();
		}

		/// <summary>
		/// One of the dialog's page images, 0 to 10.
		/// </summary>
		public void SetImage(int index) { Image = index; Changed(); }

		public void SetPageComplete(bool complete)
		{
			this.complete = complete;
			Changed();
		}

		public virtual void SetVisible(bool visible) { }
		public virtual void PerformHelp() { }

		/// <summary>
		/// Asked when the user finishes; false keeps the wizard open.
		/// </summary>
		public virtual bool PreProcessFinish() { return true; }

		public virtual bool CanFlipToNextPage()
		{
			return complete && Wizard != null && Wizard.Pages.IndexOf(this) < Wizard.Pages.Count - 1;
		}

		private void Changed()
		{
			if (Wizard != null && Wizard.Dialog != null)
				Wizard.Dialog.Update(this);
		}
	}
}
