using System;

namespace com.ibm.rational.test.lt.arm
{
	public class ArmRFTConstants
	{
		public const string ARM_CONFIGURE_FILE = "ARM_CONFIGURE_FILE";
		public const int ARM_CONFIGURE_ENABLE = 1;
		public const int ARM_CONFIGURE_DISABLE = 2;
	}
}
