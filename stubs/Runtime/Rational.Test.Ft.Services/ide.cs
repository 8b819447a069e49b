using System;

namespace Rational.Test.Ft.Services
{
	public interface ide
	{
		void OpenHelp(string topicURL);
	}
}
