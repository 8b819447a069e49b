using System;

namespace Rational.Test.Ft.Services.Ide
{
	public interface ILogDialog
	{
	}
}
