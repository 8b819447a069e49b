using System;
using Rational.Test.Ft.Script.Impl;

namespace Rational.Test.Ft.Services.Ide
{
	/// <summary>
	/// Opens the help on the interface of a test object's role.
	/// </summary>
	public class InterfaceSummaryHelpService
	{
		private readonly ide ide;
		private readonly IMessageDialog messages;

		public InterfaceSummaryHelpService(ide ide, IMessageDialog messages)
		{
			this.ide = ide;
			this.messages = messages;
		}

		public void ShowHelp(string script, string testObjectName, string datastore)
		{
			string role = ScriptDefinition.Load(datastore, script).GetRole(testObjectName);
			ide.OpenHelp("interface." + (role == null ? "TestObject" : role) + ".htm");
		}
	}
}
