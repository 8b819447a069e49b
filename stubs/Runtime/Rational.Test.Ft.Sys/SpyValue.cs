using System;
using System.Collections;
using System.IO;

namespace Rational.Test.Ft.Sys
{
	/// <summary>
	/// Named integer values in the shared memory, one "key=value" line each. Callers hold the
	/// SpyMemory lock around a read and the write that follows it.
	/// </summary>
	public class SpyValue
	{
		public static readonly SpyValue pool = new SpyValue();

		private static string File()
		{
			return Path.Combine(SpyMemory.GetFolder(), "pool");
		}

		private Hashtable Read()
		{
			Hashtable values = new Hashtable();
			if (System.IO.File.Exists(File()))
				foreach (string line in System.IO.File.ReadAllLines(File()))
				{
					int eq = line.IndexOf('=');
					if (eq > 0)
						values[line.Substring(0, eq)] = Int32.Parse(line.Substring(eq + 1));
				}
			return values;
		}

		/// <summary>
		/// The value, or null when none is stored under the key.
		/// </summary>
		public object Get(string key)
		{
			return Read()[key];
		}

		public void Put(string key, int value)
		{
			Hashtable values = Read();
			values[key] = value;
			StringWriter text = new StringWriter();
			foreach (DictionaryEntry entry in values)
				text.WriteLine(entry.Key + "=" + entry.Value);
			System.IO.File.WriteAllText(File(), text.ToString());
		}
	}
}
