// Part of the stand-in for the test engine (not the real engine): its tool windows, the
// application configuration, environment enabler and object library tools, and the test
// object inspector. A tool that the engine opened stays open until the IDE asks it to close;
// once it is up, the engine tells the IDE that the operation is completed.
using System;
using System.Collections;
using Rational.Test.Ft.Services.Ide;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Application
{
	internal class EngineTools
	{
		public const string APPLICATIONS = "applications";
		public const string ENABLER = "enabler";
		public const string OBJECT_LIBRARY = "objectlibrary";
		public const string INSPECTOR = "inspector";
		private static readonly ArrayList open = new ArrayList();

		public static void Open(string tool)
		{
			if (!open.Contains(tool))
				open.Add(tool);
			Rational.Test.Ft.Services.RegisteredIde.Get().SetOperationCompleted();
		}

		public static bool IsOpen(string tool)
		{
			return open.Contains(tool);
		}

		/// <summary>
		/// True when the tool is closed, or the user lets it be closed now.
		/// </summary>
		public static bool EnsureClosed(string tool, IMessageDialog messages, int reason)
		{
			if (!IsOpen(tool))
				return true;
			if (!messages.AskYesNoQuestion(Message.Fmt("tools.close." + tool)))
				return false;
			open.Remove(tool);
			return true;
		}
	}
}
