using System;

namespace Rational.Test.Ft.Services.Ide
{
	public class NewScriptService
	{
		public NewScriptService(Rational.Test.Ft.Services.Ide.IMessageDialog msgObj, Rational.Test.Ft.Services.IActionMonitor feedbackObj, object modes, Rational.Test.Ft.Services.ide ide) { }
		public Rational.Test.Ft.Script.Impl.ScriptDefinition Create(string datastore, string script, string map, string datapool, string iteratorClass, string language, bool createEmpty, bool arg7, bool lock_required, string helper, bool fileOverWritten) { throw new System.NotImplementedException(); }
	}
}
