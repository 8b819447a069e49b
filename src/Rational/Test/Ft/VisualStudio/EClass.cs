using Rational.Test.Ft.VisualStudio.Project;

namespace Rational.Test.Ft.VisualStudio
{
	/// <summary>
	/// The kinds of item that the host names, as BaseAction's type numbers.
	/// </summary>
	internal class EClass
	{
		public const int TESTSCRIPT = BaseAction.SCRIPT;
		public const int TESTFILE = BaseAction.FILE;
		public const int TESTDATASTORE = BaseAction.PROJECT;
		public const int FOLDER = BaseAction.DIRECTORY;
	}
}
