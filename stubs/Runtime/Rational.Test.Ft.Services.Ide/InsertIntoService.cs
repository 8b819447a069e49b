using System;
using System.Collections;
using System.IO;
using Rational.Test.Ft.Application;
using Rational.Test.Ft.Datapool;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Services.Ide
{
	/// <summary>
	/// Adds what the user picks in the application under test to a script's assets, and the
	/// code that uses it: a test object is called as name(), a verification point through its
	/// helper method or, entered by hand, through its test object.
	/// </summary>
	public class InsertIntoService
	{
		private readonly IActionMonitor monitor;
		private readonly object modes;

		public InsertIntoService(IActionMonitor monitor, object modes)
		{
			this.monitor = monitor;
			this.modes = modes;
		}

		public static string GetTestObjectSuffix() { return "()."; }
		public static string GetManualVpSuffix(string vpName) { return ".PerformManualTest(\"" + vpName + "\")"; }
		public static string GetDynamicVpSuffix(string vpName) { return vpName + "VP().PerformDynamicTest()"; }

		public static string GetVpSuffix(string vpName, bool isManual)
		{
			return isManual ? ".PerformTest(\"" + vpName + "\")" : vpName + "VP().PerformTest()";
		}

		/// <summary>
		/// The test object that the user picks, added to the script's map and helper; its
		/// name, or null when nothing is picked.
		/// </summary>
		public string InsertTestObject(ScriptDefinition definition, string datastore, string scriptName)
		{
			string[] picked = Pick("pick.testobject");
			if (picked == null)
				return null;
			AddTestObject(definition, picked[0], picked.Length > 1 ? picked[1] : "Object");
			Save(definition);
			return picked[0];
		}

		/// <summary>
		/// The verification point that the user creates on a test object: its baseline is
		/// written, and it is added to the script's definition and helper. Gives "VP=name" and
		/// "TestObjectName=name", or null when nothing is picked.
		/// </summary>
		public string[] InsertVP(ScriptDefinition definition, string datastore, string scriptName)
		{
			string[] picked = Pick("pick.vp");
			if (picked == null)
				return null;
			string vpName = picked[0];
			string type = picked.Length > 1 ? picked[1] : Rational.Test.Ft.Vp.Impl.FtVerificationPoint.VerificationPointType[0];
			string testObject = picked.Length > 2 ? picked[2] : "";
			Properties baseline = new Properties();
			baseline.Set("FTVerificationPointType", type);
			baseline.Set("testobject", testObject);
			string file = Rational.Test.Ft.Vp.Impl.FtVerificationPoint.GetVPBaselineFileName(datastore, definition.GetScriptName(), vpName);
			baseline.Write(file);
			definition.SetVp(vpName, DatastoreDefinition.GetDatastoreRelativeName(new FileInfo(file)));
			if (testObject.Length > 0 && definition.GetMapId(testObject) == null)
				AddTestObject(definition, testObject, "Object");
			Save(definition);
			return new string[] { "VP=" + vpName, "TestObjectName=" + testObject };
		}

		/// <summary>
		/// The test objects that the user fills in, as data-driven commands: each is added to the
		/// script's map and helper, its value becomes a column of the script's datapool (a private
		/// one where it has none), and a line that enters the column's value into it goes into
		/// the script before the start line.
		/// </summary>
		public void InsertDataDrivenCommand(ScriptDefinition definition, string datastore, string scriptName, int startLine)
		{
			string[] picked = IdeModes.Recording(modes, delegate { return EngineSettings.GetList("pick.datadriven", ";"); });
			if (definition.GetDatasetName() == null)
				definition.SetDatasetName(FileManager.GetPrivateDatasetName(scriptName));
			EditDatapool datapool = EditDatapool.Read(Path.Combine(datastore, definition.GetDatasetName()));
			ArrayList lines = new ArrayList();
			foreach (string pick in picked)
			{
				string[] nameRoleValue = pick.Split(new char[] { ':' }, 3);
				AddTestObject(definition, nameRoleValue[0], nameRoleValue[1]);
				if (datapool.GetVariableIndex(nameRoleValue[0]) < 0)
				{
					datapool.AppendVariable(new EditVariable(nameRoleValue[0], "String", null));
					if (datapool.Records.Count == 0)
						datapool.Records.Add(new EditRecord(null));
					foreach (EditRecord record in datapool.Records)
						record.GetCell(datapool.Variables.Count - 1).SetCellValue(nameRoleValue[2]);
				}
				lines.Add(nameRoleValue[0] + "().InputKeys(DpString(\"" + nameRoleValue[0] + "\"))");
			}
			datapool.Write(datapool.File);
			ScriptFiles.InsertLines(definition.GetScriptFile().FullName, startLine - 1, startLine - 1, lines);
			Save(definition);
		}

		/// <summary>
		/// What the user picked, as "name:..." from the engine stand-in's settings; null when
		/// nothing is picked.
		/// </summary>
		private string[] Pick(string key)
		{
			string picked = IdeModes.Recording(modes, delegate { return EngineSettings.Get(key); });
			return picked == null || picked.Trim().Length == 0 ? null : picked.Trim().Split(':');
		}

		private static void AddTestObject(ScriptDefinition definition, string name, string role)
		{
			MapFile map = new MapFile(Path.Combine(definition.GetDatastore(), definition.GetMapName()));
			definition.SetTestObject(name, map.Add(name, role), role, false);
			map.Write();
		}

		private void Save(ScriptDefinition definition)
		{
			definition.Store();
			ScriptFiles.WriteHelper(definition, "vb");
			monitor.Worked(1);
		}
	}
}
