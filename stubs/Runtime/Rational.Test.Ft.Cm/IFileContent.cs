using System;

namespace Rational.Test.Ft.Cm
{
	public interface IFileContent
	{
	}
}
