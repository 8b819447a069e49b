using System;

namespace Rational.Test.Ft.Services.Ide
{
	public class HighlightService
	{
		public HighlightService(Rational.Test.Ft.Services.ide iDE, Rational.Test.Ft.Services.Ide.IMessageDialog messenger) { }
		public void Run(string datastore, string scriptName, string testObjectName) { throw new System.NotImplementedException(); }
	}
}
