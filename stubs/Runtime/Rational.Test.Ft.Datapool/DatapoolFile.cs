using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Rational.Test.Ft.Datapool
{
	/// <summary>
	/// The runtime's datapool file: a "column=name|type[|suggested class]" line a column, then a
	/// "row=" line a record with its cells separated by tabs (a tab, a line break and a
	/// backslash in a cell written \t, \n and \\).
	/// </summary>
	internal class DatapoolFile
	{
		public readonly ArrayList Names = new ArrayList();
		public readonly ArrayList Types = new ArrayList();
		public readonly ArrayList Suggested = new ArrayList();
		public readonly ArrayList Rows = new ArrayList();

		public static DatapoolFile Read(string file)
		{
			DatapoolFile datapool = new DatapoolFile();
			foreach (string line in File.ReadAllLines(file))
			{
				if (line.StartsWith("column="))
				{
					string[] column = line.Substring(7).Split('|');
					datapool.Names.Add(column[0]);
					datapool.Types.Add(column.Length > 1 ? column[1] : "String");
					datapool.Suggested.Add(column.Length > 2 ? column[2] : null);
				}
				else if (line.StartsWith("row="))
				{
					string[] cells = line.Length == 4 ? new string[0] : line.Substring(4).Split('\t');
					for (int i = 0; i < cells.Length; i++)
						cells[i] = Unescape(cells[i]);
					datapool.Rows.Add(cells);
				}
			}
			return datapool;
		}

		public void Write(string file)
		{
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < Names.Count; i++)
				text.Append("column=" + Names[i] + "|" + Types[i] + (i < Suggested.Count && Suggested[i] != null ? "|" + Suggested[i] : "") + "\n");
			foreach (string[] cells in Rows)
			{
				string[] escaped = new string[cells.Length];
				for (int i = 0; i < cells.Length; i++)
					escaped[i] = (cells[i] ?? "").Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
				text.Append("row=" + String.Join("\t", escaped) + "\n");
			}
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			File.WriteAllText(file, text.ToString());
		}

		private static string Unescape(string cell)
		{
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < cell.Length; i++)
			{
				if (cell[i] == '\\' && i + 1 < cell.Length)
				{
					char next = cell[++i];
					text.Append(next == 't' ? '\t' : next == 'n' ? '\n' : next);
				}
				else
					text.Append(cell[i]);
			}
			return text.ToString();
		}
	}
}
