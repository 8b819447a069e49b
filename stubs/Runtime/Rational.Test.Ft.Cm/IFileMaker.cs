using System;

namespace Rational.Test.Ft.Cm
{
	/// <summary>
	/// Makes the content handler of a file of one kind.
	/// </summary>
	public interface IFileMaker
	{
		IFileContent Instantiate(string sLocation, bool bUseEditor);
	}
}
