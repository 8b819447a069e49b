using System;
using System.IO;
using System.Text;
using Rational.Test.Ft.Datapool;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Services.Ide
{
	/// <summary>
	/// Writes a datapool as a CSV file: a header of its column names, then a line a record.
	/// The separator is a character, or the caption of the space or the tab.
	/// </summary>
	public class ExportDatapoolService
	{
		private readonly string datapool;
		private readonly string csvFile;
		private readonly string separator;

		public ExportDatapoolService(string datapool, string csvFile, string separator)
		{
			this.datapool = datapool;
			this.csvFile = csvFile;
			this.separator = separator == Message.Fmt("vs.csv.separator.space") ? " " : separator == Message.Fmt("vs.csv.separator.tab") ? "\t" : separator;
		}

		public void ExecuteExport()
		{
			DatapoolFile data = DatapoolFile.Read(datapool);
			StringBuilder text = new StringBuilder();
			text.Append(Line((string[])data.Names.ToArray(typeof(string)))).Append(Environment.NewLine);
			foreach (string[] row in data.Rows)
				text.Append(Line(row)).Append(Environment.NewLine);
			File.WriteAllText(csvFile, text.ToString());
		}

		/// <summary>
		/// A cell with the separator, a quote or a line break is quoted.
		/// </summary>
		private string Line(string[] cells)
		{
			string[] quoted = new string[cells.Length];
			for (int i = 0; i < cells.Length; i++)
			{
				string cell = cells[i] ?? "";
				quoted[i] = cell.Contains(separator) || cell.Contains("\"") || cell.Contains("\n") ? "\"" + cell.Replace("\"", "\"\"") + "\"" : cell;
			}
			return String.Join(separator, quoted);
		}
	}
}
