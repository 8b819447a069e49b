using System.IO;
using EnvDTE;
using WixToMSBuild.VSIP.Project;
namespace Rational.Test.Ft.VisualStudio.Project 

{
	/// <summary>
	/// Base class of the project actions; defines the file types they work on.
	/// </summary>
	internal class BaseAction
	{
		// File types
		public const int SCRIPT       = 1;
		/// <summary>
		/// These values are compared against the type passed to CopyAction and DeleteAction, so
		/// they must stay distinct.
		/// </summary>
		public const int MAP          = 2;
		public const int FILE         = 3;
		public const int PROJECT      = 4;
		public const int DIRECTORY    = 5;
		
		public BaseAction()
		{
		}
	}
}
