using System;

namespace Rational.Test.Ft.Util
{
	/// <summary>
	/// Trace output of one part of the product. Debug and verbose tracing are off; errors are
	/// written to the standard error stream.
	/// </summary>
	public class FtDebug
	{
		public const bool DEBUG = false;
		private readonly string name;

		public FtDebug(string name)
		{
			this.name = name;
		}

		public void debug(string message) { Debug(message); }
		public void verbose(string message) { Verbose(message); }
		public void Debug(string message) { if (DEBUG) Write(message); }
		public void Verbose(string message) { if (DEBUG) Write(message); }

		public void Error(string format, System.Exception e)
		{
			Write(String.Format(format, e));
		}

		private void Write(string message)
		{
			System.Console.Error.WriteLine(name + ": " + message);
		}
	}
}
