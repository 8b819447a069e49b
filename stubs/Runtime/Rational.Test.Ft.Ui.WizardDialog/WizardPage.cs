using System;

namespace Rational.Test.Ft.Ui.WizardDialog
{
	public class WizardPage
	{
		public virtual void SetVisible(bool visible) { throw new System.NotImplementedException(); }
		public virtual void PerformHelp() { throw new System.NotImplementedException(); }
		public virtual bool PreProcessFinish() { throw new System.NotImplementedException(); }
		public virtual bool CanFlipToNextPage() { throw new System.NotImplementedException(); }
		public void SetControl(object pageControl) { throw new System.NotImplementedException(); }
		public void SetImage(int arg0) { throw new System.NotImplementedException(); }
		public void SetTitle(object title) { throw new System.NotImplementedException(); }
		public void SetDescription(object desc) { throw new System.NotImplementedException(); }
		public void SetErrorMessage(object arg0) { throw new System.NotImplementedException(); }
		public object GetWizard() { throw new System.NotImplementedException(); }
		public void SetPageComplete(bool complete) { throw new System.NotImplementedException(); }
	}
}
