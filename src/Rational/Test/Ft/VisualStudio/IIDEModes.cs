/*
 * Declares how to get and set an integer value for each of the playback, record and debug modes,
 * and how to get each mode's default.
 */
using System;

namespace Rational.Test.Ft.VisualStudio
{
	public interface IIDEModes
	{
		void SetPlaybackValue(int run);
		void SetDebugValue(int debug);
		void SetRecordValue(int record);
		int GetPlaybackValue();
		int GetRecordValue();
		int GetDebugValue();
		int GetPlaybackValueDefault();
		int GetRecordValueDefault();
		int GetDebugValueDefault();
	}
}
