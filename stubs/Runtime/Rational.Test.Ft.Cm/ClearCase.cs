// Stand-in for the version-control system, which is not rebuilt here: a small working one over
// a folder. The state of the elements of a folder is kept beside them in its ".cmstate" file.
using System;
using System.IO;

namespace Rational.Test.Ft.Cm
{
	public class ClearCase
	{
		private static ClearCase instance;

		public static ClearCase GetInstance()
		{
			if (instance == null)
				instance = new ClearCase();
			return instance;
		}

		/// <summary>
		/// The state file of the folder that holds a file or folder.
		/// </summary>
		internal static string StateFile(string path)
		{
			return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar)), ".cmstate");
		}

		/// <summary>
		/// The state of an element: its version, its checkout ("", "reserved" or "unreserved")
		/// and whether it is hijacked; null when the path is not under source control.
		/// </summary>
		internal static string[] Entry(string path)
		{
			string file = StateFile(path);
			if (!File.Exists(file))
				return null;
			string name = Path.GetFileName(Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar)) + "=";
			foreach (string line in File.ReadAllLines(file))
				if (line.StartsWith(name))
					return line.Substring(name.Length).Split('|');
			return null;
		}

		/// <summary>
		/// Marks an element checked out ("reserved" or "unreserved") or in ("").
		/// </summary>
		internal static void SetCheckout(string path, string checkout)
		{
			string[] entry = Entry(path);
			entry[1] = checkout;
			SetEntry(path, entry);
		}

		internal static void SetEntry(string path, string[] entry)
		{
			string file = StateFile(path);
			string name = Path.GetFileName(Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar)) + "=";
			System.Collections.ArrayList lines = new System.Collections.ArrayList();
			foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
				if (!line.StartsWith(name))
					lines.Add(line);
			if (entry != null)
				lines.Add(name + String.Join("|", entry));
			File.WriteAllLines(file, (string[])lines.ToArray(typeof(string)));
		}

		/// <summary>
		/// Whether a file or folder is under source control.
		/// </summary>
		public bool IsElement(string path)
		{
			return Entry(path) != null;
		}

		/// <summary>
		/// The stand-in's view is a snapshot view: plain files on disk.
		/// </summary>
		public bool IsDynamicView(string sPath) { return false; }
		public ClearCaseState GetState(string path)
		{
			return new ClearCaseState(Entry(path));
		}
		public bool IsMasterOfBranch(object path, bool bUseCache) { throw new System.NotImplementedException(); }
		public void MastershipStatusChanged(object path, bool bAreWeTheMaster) { throw new System.NotImplementedException(); }
		public bool IsLatest(string sDirectory) { throw new System.NotImplementedException(); }
		public string[] GetCheckedOutReservedViewTags(string path) { throw new System.NotImplementedException(); }
		public void SetCMInterface(int cmInterface) { throw new System.NotImplementedException(); }
		public bool IsClearCaseRunning() { return true; }
		public bool IsClearCaseInstalled() { return true; }
		public void RequestMastership(string path) { throw new System.NotImplementedException(); }
		public void SetTypeIfNecessary(string path, string type) { throw new System.NotImplementedException(); }
	}
}
