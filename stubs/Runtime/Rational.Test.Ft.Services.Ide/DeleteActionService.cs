using System;

namespace Rational.Test.Ft.Services.Ide
{
	public class DeleteActionService
	{
		public static void DeleteProject(string sPath, string parentDir, object isUnderCM, bool deleteUnderCM, Rational.Test.Ft.Services.Ide.IMessageDialog uiMessage) { throw new System.NotImplementedException(); }
		public static void DeleteScript(string scriptUID, string sPath, string scriptDS, bool deleteUnderCM, System.Text.StringBuilder scriptErrors, Rational.Test.Ft.Services.IActionMonitor uiFeedback) { throw new System.NotImplementedException(); }
		public static void DeleteMap(object datastoreRelativeFileName, string sPath, string fileDS, bool deleteUnderCM, Rational.Test.Ft.Services.IActionMonitor uiFeedback, Rational.Test.Ft.Services.Ide.IMessageDialog uiMessage) { throw new System.NotImplementedException(); }
		public static void DeleteDatapool(object datastoreRelativeFileName, string sPath, string fileDS, bool deleteUnderCM, Rational.Test.Ft.Services.IActionMonitor uiFeedback, Rational.Test.Ft.Services.Ide.IMessageDialog uiMessage) { throw new System.NotImplementedException(); }
		public static void DeleteFile(string sPath, string fileDS, bool deleteUnderCM, Rational.Test.Ft.Services.IActionMonitor uiFeedback) { throw new System.NotImplementedException(); }
		public static void DeleteFolder(string sPath, string folderDS, bool deleteUnderCM, Rational.Test.Ft.Services.IActionMonitor uiFeedback) { throw new System.NotImplementedException(); }
	}
}
