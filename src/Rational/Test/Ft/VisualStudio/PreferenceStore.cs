/*
 * Reads and writes named values under one fixed key in the current user's registry. Missing or
 * wrongly typed values come back as 0 or an empty string. The key is created when it does not
 * exist, and booleans are stored as 1 or 0.
 */
using System;
using Microsoft.Win32;

namespace Rational.Test.Ft.VisualStudio
{
	/// <summary>
	/// Summary description for PreferenceStore.
	/// </summary>
	internal class PreferenceStore
	{
		/// <summary>
		/// Shared instance. Each construction replaces it, and GetPreferenceStore creates one only
		/// when it is null.
		/// </summary>
		private static PreferenceStore store;
		private const string metadata = @"Software\Rational Software\Rational Test\rational.ft.metadata";
        
		public PreferenceStore()
		{
			store = this;
		}
		public static PreferenceStore GetPreferenceStore()
		{
			if (store == null)
				store = new PreferenceStore ();
			return store;
		}
		/// <summary>
		/// Returns 0 when the value is absent or is not an integer, so a stored 0 and a missing
		/// value cannot be told apart.
		/// </summary>
		public int GetInt(string keyValue)
		{
			RegistryKey reg = Registry.CurrentUser.OpenSubKey(metadata);
			if (reg == null)
				reg = Registry.CurrentUser.CreateSubKey(metadata);
			object o = reg.GetValue(keyValue);
			reg.Close();
			if (o == null)
				return 0;
			if (!(o is int))
				return 0;
			return (int) o;
		}
		public bool GetBoolean (string keyValue)
		{
			// Any nonzero integer counts as true, and a missing value counts as false.
			return (this.GetInt(keyValue) == 0 ? false : true);
		}
		public string GetString(string keyValue)
		{
			RegistryKey reg = Registry.CurrentUser.OpenSubKey(metadata);
			if (reg == null)
				reg = Registry.CurrentUser.CreateSubKey(metadata);
			object o = reg.GetValue(keyValue);
			reg.Close();
			if (o == null)
				return "";
			if (!(o is string))
				return "";
			return (string) o;
		}
		public void SetValue(string keyValue, object oValue)
		{
			// Booleans are converted to 1 or 0, so GetBoolean and GetInt can read them back.
			if (oValue is bool)
				oValue = (bool)oValue ? 1:0;
			RegistryKey reg = Registry.CurrentUser.OpenSubKey(metadata, true);
			if (reg == null)
				reg = Registry.CurrentUser.CreateSubKey(metadata);
			// A failed write is shown in a message box instead of being thrown, and the key is
			// closed afterwards in either case.
			try
			{
			reg.SetValue(keyValue, oValue);
			}
			catch (Exception exc)
			{
				System.Windows.Forms.MessageBox.Show (exc.ToString());
			}
			reg.Close();
		}

	}
}
