using System;
using System.Collections;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Ui
{
	/// <summary>
	/// Preferences of one window, kept in a preferences file of its own.
	/// </summary>
	public class WindowUIPreferences
	{
		private readonly PreferenceFile file;
		internal readonly Hashtable values;

		internal WindowUIPreferences(string name)
		{
			file = new PreferenceFile(name);
			values = file.Load();
		}

		public void Save()
		{
			file.Save(values);
		}
	}
}
