using System;
using System.Collections;
using System.IO;

namespace Rational.Test.Ft.Util
{
	/// <summary>
	/// A file of "key=value" preferences in the user's preferences folder: the folder that the
	/// setting FT_PREFERENCES_DIR names, or else ft_preferences in the user's application data.
	/// </summary>
	internal class PreferenceFile
	{
		private readonly string name;

		public PreferenceFile(string name)
		{
			this.name = name;
		}

		private string file
		{
			get
			{
				string folder = Environment.GetEnvironmentVariable("FT_PREFERENCES_DIR");
				if (folder == null || folder.Length == 0)
					folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ft_preferences");
				return Path.Combine(folder, name + ".properties");
			}
		}

		public Hashtable Load()
		{
			Hashtable values = new Hashtable();
			if (System.IO.File.Exists(file))
				foreach (string line in System.IO.File.ReadAllLines(file))
				{
					int eq = line.IndexOf('=');
					if (eq > 0)
						values[line.Substring(0, eq)] = line.Substring(eq + 1);
				}
			return values;
		}

		public void Save(Hashtable values)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			ArrayList keys = new ArrayList(values.Keys);
			keys.Sort();
			StringWriter text = new StringWriter();
			foreach (string key in keys)
				text.WriteLine(key + "=" + values[key]);
			System.IO.File.WriteAllText(file, text.ToString());
		}

		/// <summary>
		/// A stored value, or the default when none is stored.
		/// </summary>
		public string Get(string key, string defaultValue)
		{
			string value = (string)Load()[key];
			return value == null ? defaultValue : value;
		}

		public void Set(string key, object value)
		{
			Hashtable values = Load();
			values[key] = value.ToString();
			Save(values);
		}

		public static string ToText(System.Drawing.Color color)
		{
			return color.R + "," + color.G + "," + color.B;
		}

		public static System.Drawing.Color ToColor(string text)
		{
			string[] rgb = text.Split(',');
			return System.Drawing.Color.FromArgb(Int32.Parse(rgb[0]), Int32.Parse(rgb[1]), Int32.Parse(rgb[2]));
		}
	}
}
