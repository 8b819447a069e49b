using Rational.Test.Ft.Map;

namespace Rational.Test.Ft.VisualStudio.Map
{
	/// <summary>
	/// Only these two asset kinds take part in copying test objects.
	/// </summary>
	internal enum CopyTestObjectsAssetType
	{
		SCRIPT,
		MAP
	};
}
