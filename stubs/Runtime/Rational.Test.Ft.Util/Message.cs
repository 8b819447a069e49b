using System;
using System.Collections;
using System.IO;

namespace Rational.Test.Ft.Util
{
	/// <summary>
	/// The user interface's texts, by key, from the catalogue messages.properties that ships
	/// with this library: "key=text" lines, with {0}-style places for the arguments. A key
	/// missing from the catalogue shows as the key itself.
	/// </summary>
	public class Message
	{
		private static Hashtable texts;

		public static string Fmt(string key, params object[] args)
		{
			string text = (string)Catalogue()[key];
			if (text == null)
				return key;
			return args.Length == 0 ? text : String.Format(text, args);
		}

		private static Hashtable Catalogue()
		{
			if (texts == null)
			{
				Hashtable read = new Hashtable();
				using (Stream stream = typeof(Message).Assembly.GetManifestResourceStream("messages.properties"))
				using (StreamReader reader = new StreamReader(stream))
				{
					string line;
					while ((line = reader.ReadLine()) != null)
					{
						int eq = line.IndexOf('=');
						if (eq > 0 && !line.StartsWith("#"))
							read[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
					}
				}
				texts = read;
			}
			return texts;
		}
	}
}
