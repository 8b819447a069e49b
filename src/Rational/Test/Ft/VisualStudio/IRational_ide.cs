/*
 * Extends Rational.Test.Ft.Services.ide and declares no members of its own.
 */
using System;

namespace Rational.Test.Ft.VisualStudio
{
	public interface IRational_ide : Rational.Test.Ft.Services.ide
	{
	}
}
