/*
 * Declares a way to ask for a base class name, given a datastore, a language and the current base
 * class.
 */
using System;

namespace Rational.Test.Ft.VisualStudio.Script
{
	public interface IHelperSelector
	{
		string AskForBaseClassName(string datastore, string language, string currentBaseClass);
	}
}
