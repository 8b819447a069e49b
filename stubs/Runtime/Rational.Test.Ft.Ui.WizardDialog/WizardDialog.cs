using System;

namespace Rational.Test.Ft.Ui.WizardDialog
{
	public class WizardDialog
	{
		public WizardDialog(object arg0) { }
		public System.Windows.Forms.DialogResult ShowDialog() { throw new System.NotImplementedException(); }
		public bool GetFinish() { throw new System.NotImplementedException(); }
		public void HideHelpButton() { throw new System.NotImplementedException(); }
	}
}
