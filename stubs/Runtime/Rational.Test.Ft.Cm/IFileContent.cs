using System;

namespace Rational.Test.Ft.Cm
{
	/// <summary>
	/// The content of a file that follows its script's name when the script is copied or renamed.
	/// </summary>
	public interface IFileContent
	{
		void Update(string sOldName, string sNewName);
	}
}
