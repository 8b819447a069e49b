using System;

namespace Rational.Test.Ft.Services
{
	public class TemplateManager
	{
		public TemplateManager(string datastore, string language) { }
		public string GetFirstTemplateType() { throw new System.NotImplementedException(); }
		public string GetNextTemplateType() { throw new System.NotImplementedException(); }
		public string GetTemplateText(string type) { throw new System.NotImplementedException(); }
		public System.IO.FileInfo GetTemplateFile(string type) { throw new System.NotImplementedException(); }
		public void StoreTemplate(System.IO.FileInfo file, string content) { throw new System.NotImplementedException(); }
		public string GetDefaultTemplateText(string type) { throw new System.NotImplementedException(); }
	}
}
