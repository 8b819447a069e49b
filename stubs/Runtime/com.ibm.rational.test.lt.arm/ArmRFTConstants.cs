using System;

namespace com.ibm.rational.test.lt.arm
{
	/// <summary>
	/// The response-time measurement's configuration: the file that tells the playback whether
	/// to measure, and its two values.
	/// </summary>
	public class ArmRFTConstants
	{
		public static readonly string ARM_CONFIGURE_FILE = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ft_arm.cfg");
		public const int ARM_CONFIGURE_ENABLE = 1;
		public const int ARM_CONFIGURE_DISABLE = 2;
	}
}
