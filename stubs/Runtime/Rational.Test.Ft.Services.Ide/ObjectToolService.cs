using System;
using Rational.Test.Ft.Application;

namespace Rational.Test.Ft.Services.Ide
{
	public class ObjectToolService
	{
		/// <summary>
		/// True when the engine's tool is closed, or the user lets it be closed now; the
		/// reason tells which work needs it closed.
		/// </summary>
		public static bool EnsureObjectToolClosed(IMessageDialog message, int reason)
		{
			return EngineTools.EnsureClosed(EngineTools.OBJECT_LIBRARY, message, reason);
		}
	}
}
