using System;
using System.IO;
using Rational.Test.Ft.VisualStudio;
using VisualStudio;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Starts the add-in as the host does: the stand-in Visual Studio over a new solution
	/// folder, a new RftNet, and Init.
	/// </summary>
	internal class Host
	{
		public readonly string Folder;
		public readonly StringWriter Output = new StringWriter();
		public readonly StandInDte Dte;
		public readonly RftNet Rft = new RftNet();

		static Host()
		{
			Environment.SetEnvironmentVariable("FT_PREFERENCES_DIR", Path.Combine(Path.GetTempPath(), "rft-tests", Guid.NewGuid().ToString("N"), "preferences"));
		}

		public Host()
		{
			Folder = Path.Combine(Path.GetTempPath(), "rft-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Folder);
			Dte = new StandInDte(Folder, Output);
			Dte.Rft = Rft;
			Rft.Init(Dte.Api);
		}
	}
}
