using System;
using System.IO;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Vp.Impl
{
	/// <summary>
	/// A verification point's baseline, "key=value" lines: its type (FTVerificationPointType),
	/// its test object, and whether the user entered it by hand (manual=true) rather than
	/// the engine recording it.
	/// </summary>
	public class FtVerificationPointData
	{
		private readonly Properties metadata;

		internal FtVerificationPointData(Properties metadata)
		{
			this.metadata = metadata;
		}

		/// <summary>
		/// A recorded baseline as FtVerificationPointData, one entered by hand as TestData,
		/// and null when the file does not exist.
		/// </summary>
		public static object Load(string file)
		{
			if (!File.Exists(file))
				return null;
			Properties metadata = Properties.Read(file);
			if (metadata.Get("manual") == "true")
				return new TestData(metadata);
			return new FtVerificationPointData(metadata);
		}

		public object GetVPMetaData(string key) { return metadata.Get(key); }
	}
}
