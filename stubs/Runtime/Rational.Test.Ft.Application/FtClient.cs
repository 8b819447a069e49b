using System;
using Rational.Test.Ft.Script.Impl;

namespace Rational.Test.Ft.Application
{
	public class FtClient
	{
		protected string datastore;

		/// <summary>
		/// Writes a script's helper again from its definition.
		/// </summary>
		public void RecreateHelper(string scriptName)
		{
			ScriptFiles.WriteHelper(ScriptDefinition.Load(datastore, scriptName), "vb");
		}
	}
}
