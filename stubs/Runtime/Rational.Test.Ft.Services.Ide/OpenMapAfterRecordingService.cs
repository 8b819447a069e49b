using System;

namespace Rational.Test.Ft.Services.Ide
{
	public class OpenMapAfterRecordingService
	{
		public OpenMapAfterRecordingService(Rational.Test.Ft.Services.Ide.IMessageDialog dlg) { }
		public void run(string project, string script, Rational.Test.Ft.Script.Impl.ScriptDefinition sd, long mapLength) { throw new System.NotImplementedException(); }
	}
}
