using System;

namespace Rational.Test.Ft.Services.Ide
{
	/// <summary>
	/// Calls on the IDE's mode switcher, which the IDE hands in as an object and which answers
	/// by name, as a late-bound COM object does.
	/// </summary>
	internal class IdeModes
	{
		public static void Call(object modes, string method)
		{
			if (modes != null)
				modes.GetType().GetMethod(method).Invoke(modes, null);
		}
	}
}
