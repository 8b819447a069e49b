using System;

namespace Rational.Test.Ft.Services.Ide
{
	public class ExportDatapoolService
	{
		public ExportDatapoolService(string dpFileName, string exportName, string separator) { }
		public void ExecuteExport() { throw new System.NotImplementedException(); }
	}
}
