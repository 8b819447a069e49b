/*
 * Declares a way to ask for a map name, given a datastore and the current map.
 */
using System;

namespace Rational.Test.Ft.VisualStudio.Script
{
	public interface IMapSelector
	{
		string AskForMapName(string datastore, string currentMap);
	}
}
