using System;

namespace Rational.Test.Ft.Ui.WizardDialog
{
	public class Wizard
	{
		public virtual void AddPages() { throw new System.NotImplementedException(); }
		public virtual bool PerformFinish() { throw new System.NotImplementedException(); }
		public virtual bool PerformCancel() { throw new System.NotImplementedException(); }
		public virtual void Dispose() { throw new System.NotImplementedException(); }
		public virtual bool CanFinish() { throw new System.NotImplementedException(); }
		public void AddPage(object selectLogPage) { throw new System.NotImplementedException(); }
		public string GetContainer() { throw new System.NotImplementedException(); }
	}
}
