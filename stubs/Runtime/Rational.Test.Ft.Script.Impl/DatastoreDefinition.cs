using System;
using System.Collections;
using System.IO;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Script.Impl
{
	/// <summary>
	/// A datastore: a folder whose definition file resources\datastore.rftds holds its version,
	/// script-source id, default helper superclass and helper superclasses, with the scripts,
	/// maps, datapools and libraries below it. Script definitions live under resources, one
	/// .rftdef file a script.
	/// </summary>
	public class DatastoreDefinition
	{
		public const string VERSION = "1.0";
		private const string DEFINITION = "resources\\datastore.rftds";
		private static readonly Hashtable loaded = new Hashtable();

		private readonly string datastore;
		private readonly Properties properties;

		private DatastoreDefinition(string datastore)
		{
			this.datastore = datastore;
			properties = Properties.Read(DefinitionFile(datastore));
		}

		private static string DefinitionFile(string datastore)
		{
			return Path.Combine(datastore, DEFINITION);
		}

		private static string Key(string datastore)
		{
			return Path.GetFullPath(datastore).TrimEnd(Path.DirectorySeparatorChar).ToLowerInvariant();
		}

		public static bool IsValidDatastore(string folder)
		{
			return folder != null && folder.Length > 0 && File.Exists(DefinitionFile(folder));
		}

		/// <summary>
		/// Writes the definition of a new datastore.
		/// </summary>
		internal static void Create(string datastore)
		{
			Properties properties = new Properties();
			properties.Set("version", VERSION);
			properties.Set("scriptsource.uid", Guid.NewGuid().ToString());
			properties.Write(DefinitionFile(datastore));
		}

		public static DatastoreDefinition Get(string datastore)
		{
			return Get(datastore, false, false);
		}

		/// <summary>
		/// The datastore's definition, read again when refresh is set.
		/// </summary>
		public static DatastoreDefinition Get(string datastore, bool refresh, bool create)
		{
			if (!IsValidDatastore(datastore))
				throw new RationalTestException(Message.Fmt("datastore.invalid", datastore));
			DatastoreDefinition definition = (DatastoreDefinition)loaded[Key(datastore)];
			if (definition == null || refresh)
			{
				definition = new DatastoreDefinition(datastore.TrimEnd('\\', '/'));
				loaded[Key(datastore)] = definition;
			}
			return definition;
		}

		public static void Refresh(string datastore)
		{
			loaded.Remove(Key(datastore));
		}

		/// <summary>
		/// The datastore that holds a file or folder, or null.
		/// </summary>
		public static string GetDatastorePathForFile(FileInfo file)
		{
			for (string dir = file.FullName; dir != null; dir = Path.GetDirectoryName(dir))
				if (IsValidDatastore(dir))
					return dir;
			return null;
		}

		/// <summary>
		/// The path of a file below its datastore, e.g. "maps\Map1.rftmap"; null outside one.
		/// </summary>
		public static string GetDatastoreRelativeName(FileInfo file)
		{
			string datastore = GetDatastorePathForFile(file);
			if (datastore == null)
				return null;
			return file.FullName.Substring(datastore.Length).TrimStart('\\', '/').Replace('/', '\\');
		}

		internal string GetDatastore() { return datastore; }
		internal string GetValue(string key) { return properties.Get(key); }

		internal void SetValue(string key, string value)
		{
			properties.Set(key, value);
			properties.Write(DefinitionFile(datastore));
		}

		public string GetScriptSourceUID() { return properties.Get("scriptsource.uid"); }
		public string GetVersion() { return properties.Get("version"); }
		public bool IsLatestVersion() { return ClearCase.GetInstance().IsLatest(DefinitionFile(datastore)); }
		public int CompareMajorVersion() { return String.Compare(VERSION.Split('.')[0], GetVersion().Split('.')[0]); }
		public int CompareMinorVersion() { return String.Compare(VERSION, GetVersion()); }

		public bool IsUnderCM()
		{
			return ClearCase.GetInstance().IsElement(datastore);
		}

		/// <summary>
		/// The helper superclasses of a language, by dotted class name.
		/// </summary>
		public IEnumerator GetSuperClasses(string language)
		{
			string list = properties.Get("superclass." + language);
			return (list == null || list.Length == 0 ? new string[0] : list.Split(';')).GetEnumerator();
		}

		internal void AddSuperClass(string language, string className)
		{
			ArrayList classes = new ArrayList();
			IEnumerator existing = GetSuperClasses(language);
			while (existing.MoveNext())
				classes.Add(existing.Current);
			if (!classes.Contains(className))
				classes.Add(className);
			SetValue("superclass." + language, String.Join(";", (string[])classes.ToArray(typeof(string))));
		}

		/// <summary>
		/// The dotted names of the datastore's scripts.
		/// </summary>
		public IEnumerator GetScripts()
		{
			return ScriptNames().GetEnumerator();
		}

		private ArrayList ScriptNames()
		{
			ArrayList names = new ArrayList();
			string resources = Path.Combine(datastore, FileManager.RESOURCES);
			if (Directory.Exists(resources))
				foreach (string file in Directory.GetFiles(resources, "*." + FileManager.GetFileSuffix(3), SearchOption.AllDirectories))
					names.Add(file.Substring(resources.Length + 1, file.Length - resources.Length - 2 - FileManager.GetFileSuffix(3).Length).Replace('\\', '.').Replace('/', '.'));
			names.Sort();
			return names;
		}

		public IEnumerator GetSharedMaps() { return Shared(4).GetEnumerator(); }
		public IEnumerator GetSharedDatapools() { return Shared(21).GetEnumerator(); }

		private ArrayList Shared(int kind)
		{
			ArrayList names = new ArrayList();
			foreach (string file in Directory.GetFiles(datastore, "*." + FileManager.GetFileSuffix(kind), SearchOption.AllDirectories))
			{
				string relative = GetDatastoreRelativeName(new FileInfo(file));
				if (FileManager.CheckForSpecialFolders(relative).Length == 0)
					names.Add(relative);
			}
			names.Sort();
			return names;
		}

		/// <summary>
		/// The scripts that use a shared map, by its relative name.
		/// </summary>
		public IEnumerator GetObjectMapScripts(string map)
		{
			return ScriptsUsing(map, true).GetEnumerator();
		}

		public IEnumerator GetDatapoolScripts(string datapool)
		{
			return ScriptsUsing(datapool, false).GetEnumerator();
		}

		private ArrayList ScriptsUsing(string relative, bool map)
		{
			ArrayList scripts = new ArrayList();
			foreach (string name in ScriptNames())
			{
				ScriptDefinition script = ScriptDefinition.Load(datastore, name);
				string used = map ? script.GetMapName() : script.GetDatasetName();
				if (used != null && String.Compare(used.TrimStart('\\'), relative.TrimStart('\\'), true) == 0)
					scripts.Add(name);
			}
			return scripts;
		}

		public bool IsScript(FileInfo file)
		{
			if (!FileManager.IsSupportedLanguageSuffix(FileManager.GetFileSuffix(file.Name)))
				return false;
			string relative = GetDatastoreRelativeName(file);
			return relative != null && File.Exists(ScriptDefinition.DefinitionFile(datastore, FileManager.StripFileSuffix(relative)));
		}

		public bool IsMap(FileInfo file) { return FileManager.GetFileType(FileManager.GetFileSuffix(file.Name)) == 4; }
		public bool IsDatapool(FileInfo file) { return FileManager.GetFileType(FileManager.GetFileSuffix(file.Name)) == 42; }
		public bool IsLibrary(FileInfo file) { return String.Compare(file.Extension, ".dll", true) == 0; }
	}
}
