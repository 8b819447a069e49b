using System;

namespace Rational.Test.Ft.Application
{
	public class FtClientManager
	{
		public static Rational.Test.Ft.Application.rational_ft_client GetClient(string projectName, bool arg1) { throw new System.NotImplementedException(); }
		public static void CreateFtClientManager(object ivoryInstall, object getFTJarPath, string mailslotName, string iDE_TYPE) { throw new System.NotImplementedException(); }
		public static void Close() { throw new System.NotImplementedException(); }
		public static System.Collections.IEnumerable GetAllClients() { throw new System.NotImplementedException(); }
		public static Rational.Test.Ft.Application.rational_ft_client GetClient(string arg0) { throw new System.NotImplementedException(); }
		public static void CloseClient(string datastoreLocation) { throw new System.NotImplementedException(); }
	}
}
