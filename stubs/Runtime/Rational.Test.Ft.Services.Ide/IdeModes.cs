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

		/// <summary>
		/// What the engine gives while the IDE steps aside for a recording or a pick.
		/// </summary>
		public static T Recording<T>(object modes, Func<T> record)
		{
			Call(modes, "SetToRecord");
			try
			{
				return record();
			}
			finally
			{
				Call(modes, "SetToAfterRecord");
			}
		}
	}
}
