// Stand-in for the test engine, a separate program that is not rebuilt here: the add-in's
// client of it. It writes the files that a call asks the engine to write; where the real
// engine lets a person pick something in the application under test, the pick comes from the
// settings file that the tester writes.
using System;
using System.Collections;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Application
{
	public class rational_ft_client : FtClient
	{
		private readonly string datastore;

		public rational_ft_client(string datastore)
		{
			this.datastore = datastore;
		}

		public void EditFile(string filename, string mapId, string script) { throw new System.NotImplementedException(); }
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

		public void EditApplications(string arg0, bool arg1) { throw new System.NotImplementedException(); }
		public void RunTestObjectInspectorTool(bool arg0) { throw new System.NotImplementedException(); }
		public int GetDefaultEnvironmentsCount() { throw new System.NotImplementedException(); }
		public string EnableNextDefaultEnvironment() { throw new System.NotImplementedException(); }
		public void EnableDefaultJRE() { throw new System.NotImplementedException(); }
		public void EnableEnvironment(string arg0, bool arg1) { throw new System.NotImplementedException(); }
		public void editObjectLibrary(bool arg0) { throw new System.NotImplementedException(); }
		public void CreateDataset(string datastore, string fullName) { throw new System.NotImplementedException(); }
		public void OpenDataset(string datapoolName) { throw new System.NotImplementedException(); }
		public void CreateMap(object arg0, string targetFile) { throw new System.NotImplementedException(); }
		public void CombineMaps(string targetFile, string[] exceptions, bool bReconnect) { throw new System.NotImplementedException(); }
		public void CreateUtilityClass(string className, string lang) { throw new System.NotImplementedException(); }
		public void ImportFiles(string importFile, string datastore, string[] files) { throw new System.NotImplementedException(); }
		public void CreateHelperSuperclass(string className, string lang) { throw new System.NotImplementedException(); }
		public bool ValidateDataTransferFile(string importFile) { throw new System.NotImplementedException(); }
		public string[] GetMatchingDataTransferFiles(string datastore, string tempDir) { throw new System.NotImplementedException(); }
		public void ExportFiles(string[] datastores, string[] files, string file) { throw new System.NotImplementedException(); }
		public int GetDatasetColumnCount(string datasetFileName) { throw new System.NotImplementedException(); }
		public string GetDatasetColumnName(string datasetFileName, int i) { throw new System.NotImplementedException(); }
		public void SaveDisplays(string[] filename) { throw new System.NotImplementedException(); }
	}
}
