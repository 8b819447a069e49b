using System;
using System.IO;
using Rational.Test.Ft.Application;

namespace Rational.Test.Ft.Services.Ide
{
	/// <summary>
	/// Opens an actual verification point result in the engine's comparator.
	/// </summary>
	public class VPComparatorService
	{
		public static void OpenComparator(string datastore, string logFolder, string actualFile, IMessageDialog messages, ide ide)
		{
			// The file is in the log folder; a full path stays as it is.
			actualFile = Path.Combine(logFolder, actualFile);
			if (!File.Exists(actualFile))
				messages.ShowWarning(Rational.Test.Ft.Util.Message.Fmt("vs.opencomparatorpage.open_error"));
			else
				FtClientManager.GetClient(datastore ?? "").EditFile(actualFile, null, null);
		}
	}
}
