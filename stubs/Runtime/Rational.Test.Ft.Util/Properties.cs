using System;
using System.Collections;
using System.IO;

namespace Rational.Test.Ft.Util
{
	/// <summary>
	/// The plain format of the runtime's definition files: "key=value" lines, in the order
	/// they were set.
	/// </summary>
	internal class Properties
	{
		private readonly ArrayList keys = new ArrayList();
		private readonly Hashtable values = new Hashtable();

		public static Properties Read(string file)
		{
			Properties properties = new Properties();
			foreach (string line in System.IO.File.ReadAllLines(file))
			{
				int eq = line.IndexOf('=');
				if (eq > 0)
					properties.Set(line.Substring(0, eq), line.Substring(eq + 1));
			}
			return properties;
		}

		public void Write(string file)
		{
			Write(file, null);
		}

		/// <summary>
		/// Writes the lines after a first line that names the file's kind, where one is given.
		/// </summary>
		public void Write(string file, string firstLine)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			StringWriter text = new StringWriter();
			if (firstLine != null)
				text.WriteLine(firstLine);
			foreach (string key in keys)
				text.WriteLine(key + "=" + values[key]);
			System.IO.File.WriteAllText(file, text.ToString());
		}

		/// <summary>
		/// The value, or null when the key is not set.
		/// </summary>
		public string Get(string key)
		{
			return (string)values[key];
		}

		public void Set(string key, string value)
		{
			if (value == null)
			{
				keys.Remove(key);
				values.Remove(key);
				return;
			}
			if (!values.ContainsKey(key))
				keys.Add(key);
			values[key] = value;
		}

		/// <summary>
		/// The keys that start with a prefix, without it, in order.
		/// </summary>
		public ArrayList Keys(string prefix)
		{
			ArrayList found = new ArrayList();
			foreach (string key in keys)
				if (key.StartsWith(prefix))
					found.Add(key.Substring(prefix.Length));
			return found;
		}
	}
}
