using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Script.Impl
{
	/// <summary>
	/// A script's definition, resources\&lt;script path&gt;.rftdef in its datastore: its map,
	/// datapool, helper superclass and datapool iterator, and its test objects
	/// ("testobject.&lt;name&gt;=&lt;map id&gt;|&lt;role&gt;|&lt;deleted&gt;") and verification points
	/// ("vp.&lt;name&gt;=&lt;relative file&gt;").
	/// </summary>
	public class ScriptDefinition
	{
		private string datastore;
		private string scriptName;
		private Properties properties;

		internal ScriptDefinition(string datastore, string scriptName)
		{
			this.datastore = datastore.TrimEnd('\\', '/');
			this.scriptName = scriptName;
			properties = new Properties();
		}

		/// <summary>
		/// A script name as dots, e.g. "pkg\Script1.vb" or "pkg.Script1" gives "pkg.Script1".
		/// </summary>
		internal static string Dotted(string script)
		{
			string name = script.Trim('\\', '/').Replace('\\', '.').Replace('/', '.');
			return FileManager.IsSupportedLanguageSuffix(FileManager.GetFileSuffix(name)) ? FileManager.StripFileSuffix(name) : name;
		}

		internal static string DefinitionFile(string datastore, string script)
		{
			return Path.Combine(datastore, FileManager.RESOURCES + "\\" + Dotted(script).Replace('.', '\\') + "." + FileManager.GetFileSuffix(3));
		}

		public static FileInfo GetFile(string datastore, string script)
		{
			return new FileInfo(DefinitionFile(datastore, script));
		}

		public static ScriptDefinition Load(string datastore, string script)
		{
			FileInfo file = GetFile(datastore, script);
			if (!file.Exists)
				throw new RationalTestException(Message.Fmt("scriptdefinition.missing", Dotted(script)));
			ScriptDefinition definition = new ScriptDefinition(datastore, Dotted(script));
			definition.properties = Properties.Read(file.FullName);
			return definition;
		}

		/// <summary>
		/// The definition in a definition file, found from the file's place in its datastore.
		/// </summary>
		public static ScriptDefinition Load(FileInfo file)
		{
			string datastore = DatastoreDefinition.GetDatastorePathForFile(file);
			string relative = DatastoreDefinition.GetDatastoreRelativeName(file);
			if (datastore == null)
				throw new RationalTestException(Message.Fmt("scriptdefinition.missing", file.FullName));
			return Load(datastore, FileManager.StripFileSuffix(relative.Substring(FileManager.RESOURCES.Length + 1)));
		}

		public FileInfo GetScriptDefinitionFile()
		{
			return GetFile(datastore, scriptName);
		}

		/// <summary>
		/// The definition of the script under another dotted name: its private map and datapool
		/// and its verification points take the new script's names.
		/// </summary>
		internal ScriptDefinition CopyAs(string newName)
		{
			ScriptDefinition copy = new ScriptDefinition(datastore, newName);
			copy.properties = Properties.Read(GetScriptDefinitionFile().FullName);
			if (IsPrivateMap())
				copy.SetMapName(FileManager.GetDataStoreRelativeName(newName, 5));
			if (IsPrivateDataset())
				copy.SetDatasetName(FileManager.GetPrivateDatasetName(newName));
			foreach (string vp in properties.Keys("vp."))
				copy.SetVp(vp, DatastoreDefinition.GetDatastoreRelativeName(new FileInfo(Rational.Test.Ft.Vp.Impl.FtVerificationPoint.GetVPBaselineFileName(datastore, newName, vp))));
			return copy;
		}

		public static void Store(ScriptDefinition definition, FileInfo file)
		{
			definition.properties.Write(file.FullName);
		}

		public static void Store(ScriptDefinition definition, string datastore, string scriptName)
		{
			Store(definition, GetFile(datastore, scriptName));
		}

		internal void Store()
		{
			Store(this, GetScriptDefinitionFile());
		}

		public string GetScriptName() { return scriptName; }
		public string GetDatastore() { return datastore; }

		public FileInfo GetScriptFile()
		{
			return new FileInfo(FileManager.GetScriptFile(datastore, scriptName, "vb"));
		}

		/// <summary>
		/// The map's datastore-relative name: a shared map, or the script's private map.
		/// </summary>
		public string GetMapName() { return properties.Get("map"); }
		public void SetMapName(string map) { properties.Set("map", map); }
		public bool IsPrivateMap() { return GetMapName() != null && FileManager.GetFileType(FileManager.GetFileSuffix(GetMapName())) == 5; }

		/// <summary>
		/// The datapool's datastore-relative name, or null when the script has none.
		/// </summary>
		public string GetDatasetName() { return properties.Get("dataset"); }
		public void SetDatasetName(string datapool) { properties.Set("dataset", datapool == null || datapool.Length == 0 ? null : datapool); }
		public bool IsPrivateDataset() { return FileManager.IsPrivateDataset(datastore, GetDatasetName()); }

		/// <summary>
		/// Deletes the script's private datapool file, and drops it from the definition while it
		/// is the script's datapool.
		/// </summary>
		public void RemovePrivateDatapool()
		{
			File.Delete(Path.Combine(datastore, FileManager.GetPrivateDatasetName(scriptName)));
			if (IsPrivateDataset())
				SetDatasetName(null);
		}

		/// <summary>
		/// The helper's superclass; "" when the helper extends the default base class.
		/// </summary>
		public string GetHelperSuperClass() { return properties.Get("helper.superclass") ?? ""; }
		public void SetHelperSuperClass(string superclass) { properties.Set("helper.superclass", superclass == null || superclass.Length == 0 ? null : superclass); }
		internal string GetIteratorClass() { return properties.Get("iterator"); }
		internal void SetIteratorClass(string iterator) { properties.Set("iterator", iterator); }

		public IEnumerator GetTestObjectNames() { return properties.Keys("testobject.").GetEnumerator(); }
		public IEnumerator GetVpNames() { return properties.Keys("vp.").GetEnumerator(); }
		public string GetVpFileName(string vpName) { return properties.Get("vp." + vpName); }
		public string GetMapId(string testObjectName) { return TestObject(testObjectName, 0); }
		public string GetRole(string testObjectName) { return TestObject(testObjectName, 1); }
		/// <summary>
		/// True when the test object is marked deleted, or its map no longer holds it.
		/// </summary>
		public bool IsDeletedFromMap(string testObjectName)
		{
			return TestObject(testObjectName, 2) == "true"
				|| new MapFile(Path.Combine(datastore, GetMapName())).GetName(GetMapId(testObjectName)) == null;
		}

		internal void SetTestObject(string name, string mapId, string role, bool deleted)
		{
			properties.Set("testobject." + name, mapId + "|" + role + "|" + (deleted ? "true" : "false"));
		}

		internal void SetVp(string name, string file)
		{
			properties.Set("vp." + name, file);
		}

		/// <summary>
		/// The names of a script's test objects that a map id stands for.
		/// </summary>
		internal static ArrayList TestObjectsOf(ScriptDefinition definition, string mapId)
		{
			ArrayList names = new ArrayList();
			foreach (string name in definition.properties.Keys("testobject."))
				if (definition.GetMapId(name) == mapId)
					names.Add(name);
			return names;
		}

		internal void RemoveTestObject(string name) { properties.Set("testobject." + name, null); }
		internal void RemoveVp(string name) { properties.Set("vp." + name, null); }

		private string TestObject(string name, int part)
		{
			string value = properties.Get("testobject." + name);
			return value == null ? null : value.Split('|')[part];
		}

		/// <summary>
		/// The datastore-relative files of the script's own assets: its definition, helper,
		/// verification points, and with privateAssets its private map and datapool.
		/// </summary>
		public string[] GetScriptAssets(bool privateAssets)
		{
			ArrayList assets = new ArrayList();
			assets.Add(FileManager.RESOURCES + "\\" + scriptName.Replace('.', '\\') + "." + FileManager.GetFileSuffix(3));
			assets.Add(FileManager.RESOURCES + "\\" + scriptName.Replace('.', '\\') + FileManager.GetHelperClassNameSuffix() + "." + FileManager.GetFileSuffix(2));
			foreach (string vp in properties.Keys("vp."))
				assets.Add(GetVpFileName(vp));
			if (privateAssets && IsPrivateMap())
				assets.Add(GetMapName());
			if (privateAssets && IsPrivateDataset())
				assets.Add(GetDatasetName());
			return (string[])assets.ToArray(typeof(string));
		}

		private static readonly Regex identifier = new Regex("^[A-Za-z_][A-Za-z0-9_]*$");
		private static readonly string[] reserved = { "class", "module", "sub", "function", "end", "if", "then", "else", "for", "next", "dim", "new", "me", "nothing", "true", "false" };

		/// <summary>
		/// Throws unless the name can name a class of the language.
		/// </summary>
		public static void VerifyScriptName(string name, string language)
		{
			Verify(name, "scriptdefinition.invalid_script_name");
		}

		public static void VerifyDatapoolName(string name, string language)
		{
			Verify(name, "scriptdefinition.invalid_datapool_name");
		}

		/// <summary>
		/// Checks each folder of a datastore-relative path; a last part that is a script file
		/// is checked without its suffix.
		/// </summary>
		public static void VerifyTestFolderName(string name, string language)
		{
			string suffix = "." + FileManager.GetScriptLanguageSuffix(language);
			foreach (string folder in name.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries))
				Verify(folder.EndsWith(suffix) ? folder.Substring(0, folder.Length - suffix.Length) : folder, "scriptdefinition.invalid_folder_name");
		}

		private static void Verify(string name, string key)
		{
			if (name == null || !identifier.IsMatch(name) || Array.IndexOf(reserved, name.ToLowerInvariant()) >= 0)
				throw new RationalTestException(Message.Fmt(key, name));
		}
	}
}
