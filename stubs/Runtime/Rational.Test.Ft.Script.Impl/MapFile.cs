using System;
using System.Collections;
using System.IO;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Script.Impl
{
	/// <summary>
	/// A test object map file, shared (.rftmap) or private to a script (.rftxmap): a first line
	/// "# test object map", then one "&lt;id&gt;=&lt;name&gt;|&lt;role&gt;" line a test object.
	/// </summary>
	internal class MapFile
	{
		private readonly string file;
		private readonly Properties objects;

		public MapFile(string file)
		{
			this.file = file;
			objects = File.Exists(file) ? Properties.Read(file) : new Properties();
		}

		public ArrayList GetIds() { return objects.Keys(""); }
		public string GetName(string id) { return Part(id, 0); }
		public string GetRole(string id) { return Part(id, 1); }

		private string Part(string id, int part)
		{
			string value = id == null ? null : objects.Get(id);
			return value == null ? null : value.Split('|')[part];
		}

		/// <summary>
		/// The id of the test object of that name, added when the map has none.
		/// </summary>
		public string Add(string name, string role)
		{
			foreach (string id in GetIds())
				if (GetName(id) == name)
					return id;
			string newId = "obj" + (GetIds().Count + 1);
			objects.Set(newId, name + "|" + role);
			return newId;
		}

		public void Rename(string id, string name)
		{
			objects.Set(id, name + "|" + GetRole(id));
		}

		public void Remove(string id)
		{
			if (id != null)
				objects.Set(id, null);
		}

		/// <summary>
		/// Writes the map after a first line that names its kind, so that not even an empty map
		/// is an empty file.
		/// </summary>
		public void Write()
		{
			objects.Write(file, "# test object map");
		}
	}
}
