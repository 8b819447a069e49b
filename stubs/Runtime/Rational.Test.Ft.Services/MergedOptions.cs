using System;
using System.Collections;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Services
{
	/// <summary>
	/// The option tables: the options of each category with their definitions, and the user's
	/// overrides, kept in memory until Store writes them to the preferences file "options".
	/// </summary>
	public class MergedOptions
	{
		private static readonly string[] categories = { "general", "playback", "logging" };
		private static readonly string[] descriptions = { "General options", "Playback options", "Logging options" };
		private static readonly ArrayList[] options = { new ArrayList(), new ArrayList(), new ArrayList() };
		private static readonly PreferenceFile file = new PreferenceFile("options");
		private static Hashtable overrides;

		static MergedOptions()
		{
			Define(0, new OptionDefinitionJava("rt.datastore", MergedOption.STRING, "Default datastore", "", null, 0));
			Define(0, new OptionDefinitionJava("rt.enable_default_environments", MergedOption.BOOLEAN, "Enable the default environments on first use", true, null, 0));
			Define(0, new OptionDefinitionJava("rt.automatic_enablement", MergedOption.BOOLEAN, "Enable environments automatically", true, null, 0));
			Define(1, new OptionDefinitionJava("rt.perform_playback_in_interactive_mode", MergedOption.BOOLEAN, "Play back in interactive mode", false, null, 0));
			Define(1, new OptionDefinitionJava("rt.dynamic_find_enable_option", MergedOption.BOOLEAN, "Find test objects dynamically", false, null, 0));
			Define(1, new OptionDefinitionJava("rt.max_find_wait", MergedOption.INTEGER, "Maximum wait for a test object (seconds)", 20, null, 3600));
			Define(2, new OptionDefinitionJava("rt.use_default_log_info", MergedOption.BOOLEAN, "Use the default log name", false, null, 0));
			Define(2, new OptionDefinitionJava("rt.log_format", MergedOption.CHOICE, "Log type", "html", new ArrayList(new string[] { "html", "text", "xml", "none" }), 0));
		}

		private static void Define(int category, MergedOption option)
		{
			options[category].Add(option);
		}

		public static string GetCategoryDescription(string category)
		{
			int i = Array.IndexOf(categories, category);
			return i < 0 ? null : descriptions[i];
		}

		/// <summary>
		/// The options of a category, empty for an unknown one.
		/// </summary>
		public static ArrayList GetOptions(string category)
		{
			int i = Array.IndexOf(categories, category);
			return i < 0 ? new ArrayList() : new ArrayList(options[i]);
		}

		public static MergedOption GetOption(string name)
		{
			foreach (ArrayList list in options)
				foreach (MergedOption option in list)
					if (option.GetName() == name)
						return option;
			throw new ArgumentException("No option " + name);
		}

		public static void Store()
		{
			file.Save(Overrides());
		}

		internal static object GetOverride(string name)
		{
			return Overrides()[name];
		}

		internal static void SetOverride(string name, object value)
		{
			if (value == null)
				Overrides().Remove(name);
			else
				Overrides()[name] = value.ToString();
		}

		private static Hashtable Overrides()
		{
			if (overrides == null)
				overrides = file.Load();
			return overrides;
		}
	}
}
