using System;
using System.IO;
using System.Threading;

namespace Rational.Test.Ft.Sys
{
	/// <summary>
	/// The memory that the product's processes on this machine share: a folder of files, with
	/// one lock that every process takes before it reads and writes values there.
	/// </summary>
	public class SpyMemory
	{
		private static readonly object inProcess = new object();
		private static FileStream held;

		/// <summary>
		/// The shared folder, under the system's temporary folder.
		/// </summary>
		public static string GetFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "ft_spy_memory");
			Directory.CreateDirectory(folder);
			return folder;
		}

		public static void Lock()
		{
			Monitor.Enter(inProcess);
			string file = Path.Combine(GetFolder(), "lock");
			while (true)
			{
				try
				{
					held = new FileStream(file, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
					return;
				}
				catch (IOException)
				{
					Thread.Sleep(10);
				}
			}
		}

		public static void Unlock()
		{
			held.Close();
			held = null;
			Monitor.Exit(inProcess);
		}
	}
}
