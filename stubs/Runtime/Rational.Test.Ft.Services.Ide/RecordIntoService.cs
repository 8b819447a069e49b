using System;

namespace Rational.Test.Ft.Services.Ide
{
	public class RecordIntoService
	{
		public RecordIntoService(object instance, Rational.Test.Ft.Services.Ide.IMessageDialog dlg, Rational.Test.Ft.Services.ide ide) { }
		public void Run(string project, string script, int startLine) { throw new System.NotImplementedException(); }
	}
}
