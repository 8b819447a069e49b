using System;
using System.IO;

namespace Rational.Test.Ft.Util
{
	/// <summary>
	/// The kinds of file in a datastore, by number: each kind's suffix (without the dot) and
	/// the datastore folder that holds it ("" for anywhere in the datastore).
	///  2 helper, 3 script definition, 4 shared map, 5 private map, 6 verification point,
	///  10 data transfer file, 13 script, 21 shared datapool, 22 and 42 private datapool.
	/// A suffix gives the first kind of it, but a shared datapool's gives 42, the kind of a
	/// datapool that deleting and renaming look for.
	/// </summary>
	public class FileManager
	{
		/// <summary>
		/// A script's own map.
		/// </summary>
		public enum FILE_TYPE { MAP = 5 }

		public const string RESOURCES = "resources";
		private const string HELPER_SUFFIX = "Helper";

		private static readonly int[] kinds = { 13, 2, 3, 4, 5, 6, 10, 21, 22, 42 };
		private static readonly int[] suffixKinds = { 13, 2, 3, 4, 5, 6, 10, 42, 22, 42 };
		private static readonly string[] suffixes = { "vb", "vb", "rftdef", "rftmap", "rftxmap", "rftvp", "rftvdtr", "rftdp", "rftxdp", "rftxdp" };
		private static readonly string[] locations = { "", RESOURCES, RESOURCES, "", RESOURCES, RESOURCES, "", "", RESOURCES, RESOURCES };

		public static string GetFileSuffix(int kind)
		{
			int i = Array.IndexOf(kinds, kind);
			return i < 0 ? "" : suffixes[i];
		}

		/// <summary>
		/// The suffix of a file name, without the dot; "" when it has none.
		/// </summary>
		public static string GetFileSuffix(string fileName)
		{
			string name = StripDirectory(fileName);
			int dot = name.LastIndexOf('.');
			return dot < 0 ? "" : name.Substring(dot + 1);
		}

		public static string GetFileDataStoreLocation(int kind)
		{
			int i = Array.IndexOf(kinds, kind);
			return i < 0 ? "" : locations[i];
		}

		/// <summary>
		/// The kind of a suffix; 0 for a suffix of no kind.
		/// </summary>
		public static int GetFileType(string suffix)
		{
			int i = Array.IndexOf(suffixes, suffix.ToLowerInvariant());
			return i < 0 ? 0 : suffixKinds[i];
		}

		public static string GetProjectSuffix() { return "rftvs"; }
		public static string GetHelperClassNameSuffix() { return HELPER_SUFFIX; }

		public static string GetScriptLanguageSuffix(string language)
		{
			return language == "vb" ? GetFileSuffix(13) : language;
		}

		public static bool IsSupportedLanguageSuffix(string suffix)
		{
			return String.Compare(suffix, GetFileSuffix(13), true) == 0;
		}

		/// <summary>
		/// The datastore path of a dotted script name, e.g. "pkg.Script1" gives "pkg\Script1",
		/// on which the names of the script's own files are built.
		/// </summary>
		public static string GetBaseName(string name)
		{
			return name.Replace('.', '\\');
		}

		public static string StripDirectory(string path)
		{
			return path.Substring(path.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
		}

		public static string GetDirectory(string path)
		{
			int sep = path.LastIndexOfAny(new char[] { '\\', '/' });
			return sep < 0 ? "" : path.Substring(0, sep);
		}

		public static string StripFileSuffix(string path)
		{
			int dot = path.LastIndexOf('.');
			return dot <= path.LastIndexOfAny(new char[] { '\\', '/' }) ? path : path.Substring(0, dot);
		}

		/// <summary>
		/// The datastore-relative name of a dotted name in the folder of a kind, e.g. "Map1"
		/// of kind 4 gives "Map1.rftmap".
		/// </summary>
		public static string GetDataStoreRelativeName(string baseName, int kind)
		{
			string location = GetFileDataStoreLocation(kind);
			string name = baseName.Replace('.', '\\') + "." + GetFileSuffix(kind);
			return location.Length == 0 ? name : location + "\\" + name;
		}

		public static string GetDataStoreRelativeName(string baseName, FILE_TYPE type)
		{
			return GetDataStoreRelativeName(baseName, (int)type);
		}

		/// <summary>
		/// The script file of a dotted script name.
		/// </summary>
		public static string GetScriptFile(string datastore, string scriptName, string language)
		{
			return Path.Combine(datastore, scriptName.Replace('.', Path.DirectorySeparatorChar) + "." + GetScriptLanguageSuffix(language));
		}

		/// <summary>
		/// "" for an ordinary datastore folder, else the name of the special folder it is in.
		/// </summary>
		public static string CheckForSpecialFolders(string relativeFolder)
		{
			string first = relativeFolder.Split('\\', '/')[0];
			return String.Compare(first, RESOURCES, true) == 0 || String.Compare(first, "logs", true) == 0 ? first : "";
		}

		public static bool IsHelper(string datastore, string path)
		{
			string full = Path.GetFullPath(path);
			return full.StartsWith(Path.Combine(Path.GetFullPath(datastore), RESOURCES) + Path.DirectorySeparatorChar)
				&& StripFileSuffix(StripDirectory(full)).EndsWith(HELPER_SUFFIX) && GetFileType(GetFileSuffix(full)) == 13;
		}

		/// <summary>
		/// The datastore-relative name of a script's private datapool.
		/// </summary>
		public static string GetPrivateDatasetName(string scriptName)
		{
			return GetDataStoreRelativeName(scriptName, 42);
		}

		public static string GetPrivateDatasetMetadataName(string privateDatasetName)
		{
			return privateDatasetName + ".meta";
		}

		public static bool IsPrivateDataset(string datastore, string datasetName)
		{
			return datasetName != null && GetFileType(GetFileSuffix(datasetName)) == 22;
		}

		public static bool IsPrivateDatapool(string path)
		{
			return GetFileType(GetFileSuffix(path)) == 22;
		}
	}
}
