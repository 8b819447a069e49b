using System;
using System.IO;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Vp.Impl
{
	/// <summary>
	/// Verification points: their types, and the baseline file of a script's verification
	/// point, resources\&lt;script path&gt;.&lt;vp name&gt;.base.rftvp in the datastore.
	/// </summary>
	public class FtVerificationPoint
	{
		public static readonly string[] VerificationPointType = { "Data", "Properties", "DynamicProperties" };

		public static string GetVPBaselineFileName(string datastore, string scriptName, string vpName)
		{
			return Path.Combine(datastore, FileManager.RESOURCES + "\\" + scriptName.Replace('.', '\\') + "." + vpName + ".base." + FileManager.GetFileSuffix(6));
		}
	}
}
