// Stand-in for the test engine, a separate program that is not rebuilt here: the add-in's
// client of it. It writes the files that a call asks the engine to write; where the real
// engine lets a person pick something in the application under test, the pick comes from the
// settings file that the tester writes.
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Application
{
	public class rational_ft_client : FtClient
	{
		public rational_ft_client(string datastore)
		{
			this.datastore = datastore;
		}

		/// <summary>
		/// Records into a script: the test objects met go into the map and the definition, and
		/// the recorded lines are given back.
		/// </summary>
		internal string[] Record(ScriptDefinition definition)
		{
			// A script whose definition names no map records into its private map.
			if (definition.GetMapName() == null)
				definition.SetMapName(FileManager.GetDataStoreRelativeName(definition.GetScriptName(), 5));
			MapFile map = new MapFile(System.IO.Path.Combine(definition.GetDatastore(), definition.GetMapName()));
			foreach (string testObject in EngineSettings.GetList("record.testobjects", ";"))
			{
				string[] nameRole = testObject.Split(':');
				string role = nameRole.Length > 1 ? nameRole[1] : "Object";
				definition.SetTestObject(nameRole[0], map.Add(nameRole[0], role), role, false);
			}
			map.Write();
			return EngineSettings.GetList("record.lines", " ;; ");
		}

		/// <summary>
		/// Highlights the test object of a map id in the application under test, as the
		/// highlight options say; the stand-in reports it.
		/// </summary>
		internal void Highlight(string mapId)
		{
			System.Console.WriteLine("engine: highlighted " + mapId + " with a " + Rational.Test.Ft.Ui.Highlight.GetBorderWidth() + " pixel border");
		}

		/// <summary>
		/// Opens a map or a verification point in the engine's editor, at a test object's map
		/// id where one is given; the stand-in's editor reports what it opened. Once it is up,
		/// the engine tells the IDE that the operation is completed.
		/// </summary>
		public void EditFile(string filename, string mapId, string script)
		{
			System.Console.WriteLine("engine editor: opened " + filename + (mapId == null ? "" : " at " + mapId) + (script == null ? "" : " for " + script));
			RegisteredIde.Get().SetOperationCompleted();
		}
		/// <summary>
		/// Takes the fonts of the IDE registered in the test context for the engine's tools and
		/// stores them in the preferences file "fonts".
		/// </summary>
		public void FontChange()
		{
			ide ide = RegisteredIde.Get();
			Hashtable fonts = new Hashtable();
			fonts["dialog"] = ide.GetDialogFont();
			fonts["banner"] = ide.GetBannerFont();
			fonts["ome"] = ide.GetOMEFont();
			fonts["vpc"] = ide.GetVPCFont();
			fonts["vpe"] = ide.GetVPEFont();
			PreferenceFile file = new PreferenceFile("fonts");
			Hashtable stored = file.Load();
			foreach (DictionaryEntry font in fonts)
				if (font.Value != null)
					stored[font.Key] = font.Value.ToString();
			file.Save(stored);
		}

		/// <summary>
		/// Opens the engine's application configuration tool.
		/// </summary>
		public void EditApplications(string application, bool modal) { EngineTools.Open(EngineTools.APPLICATIONS); }
		public void RunTestObjectInspectorTool(bool modal) { EngineTools.Open(EngineTools.INSPECTOR); }
		private static readonly string[] defaultEnvironments = { "Java Runtime", "Web Browser", "Windows Applications" };
		private int nextEnvironment;

		/// <summary>
		/// The environments that the engine enables by default.
		/// </summary>
		public int GetDefaultEnvironmentsCount() { return defaultEnvironments.Length; }
		/// <summary>
		/// Enables the next default environment, kept in the preferences file "engine"; its name.
		/// </summary>
		public string EnableNextDefaultEnvironment()
		{
			string environment = defaultEnvironments[nextEnvironment++ % defaultEnvironments.Length];
			new PreferenceFile("engine").Set("enabled." + environment, true);
			return environment;
		}
		public void EnableDefaultJRE() { new PreferenceFile("engine").Set("enabled.jre", true); }
		public void EnableEnvironment(string environment, bool modal) { EngineTools.Open(EngineTools.ENABLER); }
		public void editObjectLibrary(bool modal) { EngineTools.Open(EngineTools.OBJECT_LIBRARY); }
		/// <summary>
		/// Writes an empty datapool at a path, full or datastore-relative.
		/// </summary>
		public void CreateDataset(string datastore, string file)
		{
			new Rational.Test.Ft.Datapool.DatapoolFile().Write(System.IO.Path.Combine(datastore, file));
		}
		/// <summary>
		/// Opens a datapool in the engine's editor; the stand-in's editor reports it.
		/// </summary>
		public void OpenDataset(string datapool)
		{
			System.Console.WriteLine("engine editor: opened datapool " + datapool);
		}
		/// <summary>
		/// Writes a new map at a datastore-relative name, with the test objects of a map when
		/// one is given.
		/// </summary>
		public void CreateMap(string fromMap, string targetFile)
		{
			CombineMaps(targetFile, fromMap == null ? new string[0] : new string[] { fromMap }, false);
		}
		/// <summary>
		/// Writes a map at a datastore-relative name with the test objects of the sources: shared
		/// maps, or scripts' private maps or definitions, whose maps are taken. With reconnect, those scripts use the
		/// new map from then on.
		/// </summary>
		public void CombineMaps(string targetFile, string[] sources, bool reconnect)
		{
			// The map is named from the datastore, or by its full path.
			string target = targetFile.StartsWith(datastore) ? targetFile.Substring(datastore.Length) : targetFile;
			target = target.TrimStart('\\', '/');
			MapFile combined = new MapFile(System.IO.Path.Combine(datastore, target));
			foreach (string source in sources)
			{
				string relative = source.TrimStart('\\', '/');
				ScriptDefinition script = null;
				int kind = FileManager.GetFileType(FileManager.GetFileSuffix(relative));
				if (kind == 3 || kind == 5)
				{
					script = ScriptDefinition.Load(datastore, FileManager.StripFileSuffix(relative.Substring(FileManager.RESOURCES.Length + 1)));
					relative = script.GetMapName();
				}
				// A script whose definition names no map has no test objects to copy.
				MapFile map = new MapFile(relative == null ? "" : System.IO.Path.Combine(datastore, relative));
				foreach (string id in map.GetIds())
				{
					string newId = combined.Add(map.GetName(id), map.GetRole(id));
					if (script != null && reconnect)
						foreach (string name in ScriptDefinition.TestObjectsOf(script, id))
							script.SetTestObject(name, newId, script.GetRole(name), false);
				}
				if (script != null && reconnect)
				{
					script.SetMapName(target.Replace('/', '\\'));
					script.Store();
				}
			}
			combined.Write();
		}
		/// <summary>
		/// Writes a utility class from the datastore's template.
		/// </summary>
		public void CreateUtilityClass(string className, string lang)
		{
			ScriptFiles.WriteClass(datastore, className, lang, TemplateManager.UTILITY_CLASS);
		}
		/// <summary>
		/// Writes the files of a data-transfer file into a datastore: every file that the
		/// datastore does not have yet, and of the ones it has, those named (full paths or
		/// datastore-relative names).
		/// </summary>
		public void ImportFiles(string importFile, string datastore, string[] files)
		{
			files = (string[])(files ?? new string[0]).Clone();
			for (int i = 0; i < files.Length; i++)
				files[i] = Path.GetFullPath(Path.Combine(datastore, files[i].Replace('\\', Path.DirectorySeparatorChar)));
			using (ZipArchive zip = ZipFile.OpenRead(importFile))
				foreach (ZipArchiveEntry entry in zip.Entries)
				{
					if (entry.FullName == TRANSFER_MANIFEST)
						continue;
					string target = TransferTarget(datastore, entry.FullName);
					if (File.Exists(target) && Array.IndexOf(files, Path.GetFullPath(target)) < 0)
						continue;
					Directory.CreateDirectory(Path.GetDirectoryName(target));
					entry.ExtractToFile(target, true);
				}
			DatastoreDefinition.Refresh(datastore);
		}
		/// <summary>
		/// Writes a helper superclass from the datastore's template and lists it with the
		/// datastore's helper superclasses.
		/// </summary>
		public void CreateHelperSuperclass(string className, string lang)
		{
			ScriptFiles.WriteClass(datastore, className, lang, TemplateManager.HELPER_SUPERCLASS);
			DatastoreDefinition.Get(datastore).AddSuperClass(lang, className);
		}
		/// <summary>
		/// True for a data-transfer file: a zip that holds the transfer manifest.
		/// </summary>
		public bool ValidateDataTransferFile(string importFile)
		{
			try
			{
				using (ZipArchive zip = ZipFile.OpenRead(importFile))
					return zip.GetEntry(TRANSFER_MANIFEST) != null;
			}
			catch (Exception)
			{
				// An empty name, a folder, a missing file or one that is not a zip.
				return false;
			}
		}
		/// <summary>
		/// The files of a data-transfer file that the datastore has already, as full paths.
		/// </summary>
		public string[] GetMatchingDataTransferFiles(string datastore, string importFile)
		{
			System.Collections.ArrayList matches = new System.Collections.ArrayList();
			if (!ValidateDataTransferFile(importFile))
				return new string[0];
			using (ZipArchive zip = ZipFile.OpenRead(importFile))
				foreach (ZipArchiveEntry entry in zip.Entries)
				{
					string target = TransferTarget(datastore, entry.FullName);
					if (entry.FullName != TRANSFER_MANIFEST && File.Exists(target))
						matches.Add(target);
				}
			return (string[])matches.ToArray(typeof(string));
		}
		private const string TRANSFER_MANIFEST = "datatransfer.properties";
		private const string LOGS = "_logs";

		/// <summary>
		/// Writes a data-transfer file: a zip of the files, each under its path in its
		/// datastore (a log store's under "_logs/"), with the transfer manifest. A listed asset
		/// that was never written, such as an unused private datapool, is left out.
		/// </summary>
		public void ExportFiles(string[] datastores, string[] files, string file)
		{
			if (File.Exists(file))
				File.Delete(file);
			using (ZipArchive zip = ZipFile.Open(file, ZipArchiveMode.Create))
			{
				using (StreamWriter manifest = new StreamWriter(zip.CreateEntry(TRANSFER_MANIFEST).Open()))
					manifest.WriteLine("version=1.0");
				for (int i = 0; i < files.Length; i++)
				{
					string source = Path.Combine(datastores[i], files[i].TrimStart('\\', '/'));
					if (!File.Exists(source))
						continue;
					string name = files[i].Replace('\\', '/').TrimStart('/');
					if (datastores[i].TrimEnd('\\', '/').EndsWith(LOGS))
						name = LOGS + "/" + name;
					zip.CreateEntryFromFile(source, name);
				}
			}
		}

		private static string TransferTarget(string datastore, string entry)
		{
			if (entry.StartsWith(LOGS + "/"))
				return Path.Combine(datastore.TrimEnd('\\', '/') + LOGS, entry.Substring(LOGS.Length + 1).Replace('/', Path.DirectorySeparatorChar));
			return Path.Combine(datastore, entry.Replace('/', Path.DirectorySeparatorChar));
		}
		public int GetDatasetColumnCount(string datapool) { return Rational.Test.Ft.Datapool.DatapoolFile.Read(datapool).Names.Count; }
		public string GetDatasetColumnName(string datapool, int column) { return (string)Rational.Test.Ft.Datapool.DatapoolFile.Read(datapool).Names[column]; }
		/// <summary>
		/// Saves the engine's editors of the files; the stand-in's editors only report what they
		/// open and hold nothing unsaved.
		/// </summary>
		public void SaveDisplays(string[] filename) { }
	}
}
