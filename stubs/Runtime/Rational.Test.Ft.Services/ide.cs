using System;
using Rational.Test.Ft.Value;

namespace Rational.Test.Ft.Services
{
	/// <summary>
	/// The IDE as the product's services and the test engine reach it.
	/// </summary>
	public interface ide
	{
		void OpenHelp(string topicURL);
		void AddDatastore(string location, string name);
		FontInfo GetDialogFont();
		FontInfo GetBannerFont();
		FontInfo GetOMEFont();
		FontInfo GetVPCFont();
		FontInfo GetVPEFont();
		void SetOperationCompleted();
	}
}
