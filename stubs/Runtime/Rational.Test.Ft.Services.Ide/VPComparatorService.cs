using System;

namespace Rational.Test.Ft.Services.Ide
{
	public class VPComparatorService
	{
		public static void OpenComparator(object datastoreFromLog, string folder, string file, Rational.Test.Ft.Services.Ide.IMessageDialog arg3, Rational.Test.Ft.Services.ide iDE) { throw new System.NotImplementedException(); }
	}
}
