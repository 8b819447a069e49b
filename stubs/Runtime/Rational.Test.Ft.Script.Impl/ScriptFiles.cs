using System;
using System.Collections;
using System.IO;
using System.Text;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Script.Impl
{
	/// <summary>
	/// Writes the classes of a datastore from its templates: a script, the script's helper
	/// (with its test objects and verification points), a helper superclass or a utility class.
	/// The helper of "pkg.Script1" is resources\pkg\Script1Helper.vb, class Script1Helper.
	/// </summary>
	internal class ScriptFiles
	{
		public static string HelperFile(string datastore, string script)
		{
			return Path.Combine(datastore, FileManager.RESOURCES + "\\" + script.Replace('.', '\\') + FileManager.GetHelperClassNameSuffix() + "." + FileManager.GetFileSuffix(2));
		}

		/// <summary>
		/// Writes the script, with the recorded lines in its TestMain.
		/// </summary>
		public static void WriteScript(string datastore, string script, string language, string[] recorded)
		{
			string text = new TemplateManager(datastore, language).Expand(TemplateManager.SCRIPT, script, script.Substring(script.LastIndexOf('.') + 1) + FileManager.GetHelperClassNameSuffix(), "", "");
			if (recorded != null && recorded.Length > 0)
			{
				int body = text.IndexOf('\n', text.IndexOf("TestMain")) + 1;
				text = text.Substring(0, body) + "            " + String.Join("\n            ", recorded) + "\n" + text.Substring(body);
			}
			Write(FileManager.GetScriptFile(datastore, script, language), text);
		}

		/// <summary>
		/// Writes the script's helper from its definition.
		/// </summary>
		/// <summary>
		/// Puts lines into a script file before a 0-based line, indented as the line at another.
		/// </summary>
		public static void InsertLines(string file, int at, int indentOf, IList inserted)
		{
			ArrayList lines = new ArrayList(File.ReadAllLines(file));
			string model = indentOf >= 0 && indentOf < lines.Count ? (string)lines[indentOf] : "";
			string indent = model.Substring(0, model.Length - model.TrimStart().Length);
			at = Math.Max(0, Math.Min(at, lines.Count));
			foreach (string line in inserted)
				lines.Insert(at++, indent + line);
			File.WriteAllLines(file, (string[])lines.ToArray(typeof(string)));
		}

		public static void WriteHelper(ScriptDefinition definition, string language)
		{
			StringBuilder members = new StringBuilder();
			IEnumerator names = definition.GetTestObjectNames();
			while (names.MoveNext())
			{
				string name = (string)names.Current;
				members.Append("\n        Protected Function " + name + "() As Object\n            Return GetMappedTestObject(\"" + definition.GetMapId(name) + "\")\n        End Function\n");
			}
			names = definition.GetVpNames();
			while (names.MoveNext())
			{
				string name = (string)names.Current;
				members.Append("\n        Protected Function " + name + "VP() As Object\n            Return VP(\"" + name + "\")\n        End Function\n");
			}
			string script = definition.GetScriptName();
			string superclass = definition.GetHelperSuperClass();
			string text = new TemplateManager(definition.GetDatastore(), language).Expand(TemplateManager.HELPER, script, script.Substring(script.LastIndexOf('.') + 1) + FileManager.GetHelperClassNameSuffix(),
				superclass == null || superclass.Length == 0 ? "RationalTestScript" : superclass, members.ToString());
			Write(HelperFile(definition.GetDatastore(), script), text);
		}

		/// <summary>
		/// Writes a helper superclass or a utility class at the place of its dotted name.
		/// </summary>
		public static string WriteClass(string datastore, string className, string language, string type)
		{
			string file = FileManager.GetScriptFile(datastore, className, language);
			Write(file, new TemplateManager(datastore, language).Expand(type, className, "", "", ""));
			return file;
		}

		private static void Write(string file, string text)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, text.Replace("\r\n", "\n").Replace("\n", Environment.NewLine));
		}
	}
}
