// Stand-in for the version-control system, which is not rebuilt here: a small working one over
// a folder. A folder that holds a ".cmstate" file, and everything below it, is in the view. The
// state of the elements of a folder is kept beside them in its ".cmstate" file, one line an
// element: "name=version|checkout|hijacked|reserved elsewhere|latest version|master", where
// checkout is "", "reserved" or "unreserved", "reserved elsewhere" names the other views that
// hold the element checked out reserved, and master is "" where this replica masters the
// element's branch, else "granting" or "refusing", the answer of the replica that masters it to
// a request. The content of each version is kept in the folder's ".cmversions" folder. The
// other views and replicas are the tester's: their part of a line is written by hand.
using System;
using System.Collections;
using System.IO;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Cm
{
	public class ClearCase
	{
		private const int NONE = 2;
		private static ClearCase instance;
		private int cmInterface;

		public static ClearCase GetInstance()
		{
			if (instance == null)
				instance = new ClearCase();
			return instance;
		}

		/// <summary>
		/// The state file of the folder that holds a file or folder; null for a root.
		/// </summary>
		internal static string StateFile(string path)
		{
			string full = path == null ? "" : Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar);
			string folder = full.Length == 0 ? null : Path.GetDirectoryName(full);
			return folder == null ? null : Path.Combine(folder, ".cmstate");
		}

		private static string Name(string path)
		{
			return Path.GetFileName(Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar));
		}

		/// <summary>
		/// The state of an element, its six fields; null when the path is not under source
		/// control.
		/// </summary>
		internal static string[] Entry(string path)
		{
			string file = StateFile(path);
			if (file == null || !File.Exists(file))
				return null;
			string name = Name(path) + "=";
			foreach (string line in File.ReadAllLines(file))
				if (line.StartsWith(name))
				{
					string[] entry = line.Substring(name.Length).Split('|');
					if (entry.Length < 6)
						Array.Resize(ref entry, 6);
					for (int i = 0; i < entry.Length; i++)
						entry[i] = entry[i] ?? (i == 4 ? entry[0] : "");
					return entry;
				}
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
			string name = Name(path) + "=";
			ArrayList lines = new ArrayList();
			foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
				if (!line.StartsWith(name))
					lines.Add(line);
			if (entry != null)
				lines.Add(name + String.Join("|", entry));
			File.WriteAllLines(file, (string[])lines.ToArray(typeof(string)));
		}

		/// <summary>
		/// Where the content of a version of a file is kept.
		/// </summary>
		internal static string VersionFile(string path, string version)
		{
			return Path.Combine(Path.GetDirectoryName(StateFile(path)), ".cmversions", Name(path) + "@" + version);
		}

		/// <summary>
		/// Keeps the file's content as a version.
		/// </summary>
		internal static void StoreVersion(string path, string version)
		{
			if (File.Exists(path))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(VersionFile(path, version)));
				File.Copy(path, VersionFile(path, version), true);
			}
		}

		/// <summary>
		/// Gives the file the content of a version, where that is kept.
		/// </summary>
		internal static void LoadVersion(string path, string version)
		{
			if (File.Exists(VersionFile(path, version)))
				File.Copy(VersionFile(path, version), path, true);
		}

		/// <summary>
		/// The files and folders below a folder, sorted, the stand-in's own files left out.
		/// </summary>
		internal static ArrayList Below(string folder)
		{
			ArrayList paths = new ArrayList();
			foreach (string path in Directory.GetFileSystemEntries(folder, "*", SearchOption.AllDirectories))
				if (path.IndexOf(".cmstate") < 0 && path.IndexOf(".cmversions") < 0)
					paths.Add(path);
			paths.Sort();
			return paths;
		}

		/// <summary>
		/// Whether a path lies in the view: a folder at or above it holds a state file.
		/// </summary>
		internal static bool InView(string path)
		{
			for (string file = StateFile(path); file != null; file = StateFile(Path.GetDirectoryName(file)))
				if (File.Exists(file))
					return true;
			return false;
		}

		/// <summary>
		/// A file that is checked in but differs from the version it was loaded from.
		/// </summary>
		private static bool Hijacked(string path, string[] entry)
		{
			return entry[1].Length == 0 && File.Exists(path) && File.Exists(VersionFile(path, entry[0]))
				&& File.ReadAllText(path) != File.ReadAllText(VersionFile(path, entry[0]));
		}

		/// <summary>
		/// Whether a file or folder is under source control.
		/// </summary>
		public bool IsElement(string path)
		{
			return IsClearCaseRunning() && Entry(path) != null;
		}

		/// <summary>
		/// The stand-in's view is a snapshot view: plain files on disk.
		/// </summary>
		public bool IsDynamicView(string sPath) { return false; }

		public ClearCaseState GetState(string path)
		{
			string[] entry = IsClearCaseRunning() ? Entry(path) : null;
			return new ClearCaseState(entry, IsClearCaseRunning() && path != null && InView(path), entry != null && Hijacked(path, entry));
		}

		public bool IsMasterOfBranch(object path, bool bUseCache)
		{
			string[] entry = Entry((string)path);
			return entry == null || entry[5].Length == 0;
		}

		/// <summary>
		/// The stand-in reads mastership from the state file each time, so it keeps nothing.
		/// </summary>
		public void MastershipStatusChanged(object path, bool bAreWeTheMaster) { }

		/// <summary>
		/// Asks the replica that masters the element's branch for it: a granting replica hands it
		/// over, a refusing one throws.
		/// </summary>
		public void RequestMastership(string path)
		{
			string[] entry = Entry(path);
			if (entry == null || entry[5].Length == 0)
				return;
			if (entry[5] != "granting")
				throw new ClearCaseException(Message.Fmt("cm.mastership.refused", Name(path)));
			entry[5] = "";
			SetEntry(path, entry);
		}

		public bool IsLatest(string sDirectory)
		{
			string[] entry = Entry(sDirectory);
			return entry == null || int.Parse(entry[0]) >= int.Parse(entry[4]);
		}

		public string[] GetCheckedOutReservedViewTags(string path)
		{
			string[] entry = Entry(path);
			return entry == null || entry[3].Length == 0 ? new string[0] : entry[3].Split(',');
		}

		/// <summary>
		/// Chooses the version-control interface; NONE (2) turns the integration off.
		/// </summary>
		public void SetCMInterface(int cmInterface) { this.cmInterface = cmInterface; }
		public bool IsClearCaseRunning() { return cmInterface != NONE; }
		public bool IsClearCaseInstalled() { return true; }

		/// <summary>
		/// The stand-in keeps no element types: any element takes any content.
		/// </summary>
		public void SetTypeIfNecessary(string path, string type) { }
	}
}
