using System;
using System.Collections;

namespace Rational.Test.Ft.Ui.WizardDialog
{
	/// <summary>
	/// A sequence of wizard pages shown by a WizardDialog; subclasses add the pages and do the
	/// work when the user finishes.
	/// </summary>
	public class Wizard
	{
		private readonly ArrayList pages = new ArrayList();

		internal WizardDialog Dialog { get; set; }
		internal ArrayList Pages { get { return pages; } }

		public virtual void AddPages() { }

		public void AddPage(WizardPage page)
		{
			page.Wizard = this;
			pages.Add(page);
		}

		/// <summary>
		/// True when every page is complete.
		/// </summary>
		public virtual bool CanFinish()
		{
			foreach (WizardPage page in pages)
				if (!page.IsPageComplete())
					return false;
			return true;
		}

		public virtual bool PerformFinish() { return true; }
		public virtual bool PerformCancel() { return true; }

		public virtual void Dispose()
		{
			foreach (WizardPage page in pages)
				if (page.Control != null)
					page.Control.Dispose();
		}

		/// <summary>
		/// The datastore folder that the wizard was started from: these wizards are not started
		/// from a folder, so there is none.
		/// </summary>
		public string GetContainer()
		{
			return null;
		}
	}
}
