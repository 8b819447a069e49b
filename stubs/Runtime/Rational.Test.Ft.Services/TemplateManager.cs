using System;
using System.Collections;
using System.IO;

namespace Rational.Test.Ft.Services
{
	/// <summary>
	/// The templates of the classes that the tool writes: a new script, its helper, a helper
	/// superclass and a utility class. A datastore's own template file,
	/// resources\templates\&lt;language&gt;\&lt;type&gt;.template, replaces the default that ships
	/// with the runtime. In a template, %script% is the dotted name, %namespace% and %class%
	/// its parts, %helper% and %superclass% the script's helper and its superclass, and
	/// %members% the helper's test objects and verification points.
	/// </summary>
	public class TemplateManager
	{
		public const string SCRIPT = "script";
		public const string HELPER = "helper";
		public const string HELPER_SUPERCLASS = "helpersuperclass";
		public const string UTILITY_CLASS = "utilityclass";
		private static readonly string[] types = { SCRIPT, HELPER, HELPER_SUPERCLASS, UTILITY_CLASS };

		private readonly string datastore;
		private readonly string language;
		private int next;

		public TemplateManager(string datastore, string language)
		{
			this.datastore = datastore;
			this.language = language;
		}

		public string GetFirstTemplateType()
		{
			next = 0;
			return GetNextTemplateType();
		}

		public string GetNextTemplateType()
		{
			return next < types.Length ? types[next++] : null;
		}

		/// <summary>
		/// The datastore's template file; one that was never edited starts with the default's
		/// text, so that an editor opened on it shows the text to edit.
		/// </summary>
		public FileInfo GetTemplateFile(string type)
		{
			FileInfo file = FileOf(type);
			if (!file.Exists)
				StoreTemplate(file, GetDefaultTemplateText(type));
			return file;
		}

		private FileInfo FileOf(string type)
		{
			return new FileInfo(Path.Combine(datastore, "resources\\templates\\" + language + "\\" + type + ".template"));
		}

		public string GetTemplateText(string type)
		{
			FileInfo file = FileOf(type);
			return file.Exists ? File.ReadAllText(file.FullName) : GetDefaultTemplateText(type);
		}

		public void StoreTemplate(FileInfo file, string content)
		{
			Directory.CreateDirectory(file.DirectoryName);
			File.WriteAllText(file.FullName, content);
		}

		public string GetDefaultTemplateText(string type)
		{
			if (Array.IndexOf(types, type) < 0)
				throw new ArgumentException("No template " + type);
			using (Stream stream = typeof(TemplateManager).Assembly.GetManifestResourceStream("templates." + type))
			using (StreamReader reader = new StreamReader(stream))
				return reader.ReadToEnd();
		}

		/// <summary>
		/// The namespace of a dotted class name: its folders, or "Scripts" at the datastore's top.
		/// </summary>
		internal static string NamespaceOf(string dottedName)
		{
			int dot = dottedName.LastIndexOf('.');
			return dot < 0 ? "Scripts" : dottedName.Substring(0, dot);
		}

		/// <summary>
		/// The class that a template gives for a dotted class name.
		/// </summary>
		internal string Expand(string type, string dottedName, string helper, string superclass, string members)
		{
			int dot = dottedName.LastIndexOf('.');
			return GetTemplateText(type)
				.Replace("%script%", dottedName)
				.Replace("%namespace%", NamespaceOf(dottedName))
				.Replace("%class%", dottedName.Substring(dot + 1))
				.Replace("%helper%", helper)
				.Replace("%superclass%", superclass)
				.Replace("%members%", members);
		}
	}
}
