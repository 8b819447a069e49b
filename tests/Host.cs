using System;
using System.IO;
using System.Text.RegularExpressions;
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

		/// <summary>
		/// Sets a key of a script's definition to a value, or drops the key's line for null.
		/// </summary>
		public static void Define(string datastore, string script, string key, string value)
		{
			string definition = Path.Combine(datastore, "resources", script + ".rftdef");
			string text = File.ReadAllText(definition);
			File.WriteAllText(definition, value == null ? Regex.Replace(text, key + "=.*\n", "") : Regex.Replace(text, key + "=.*", key + "=" + value));
		}

		/// <summary>
		/// What a job prints on the console, where the stand-ins report what they do.
		/// </summary>
		public static string Printed(Action job)
		{
			TextWriter console = Console.Out;
			StringWriter printed = new StringWriter();
			Console.SetOut(printed);
			try
			{
				job();
			}
			finally
			{
				Console.SetOut(console);
			}
			return printed.ToString();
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
