using System;

namespace Rational.Test.Ft
{
	/// <summary>
	/// An exception raised in the test engine and carried over to the IDE: it keeps the
	/// engine's exception name and message.
	/// </summary>
	public class RationalTestRemoteException : RationalTestException
	{
		private string nestedName;
		private string nestedMessage;

		public RationalTestRemoteException(string nestedName, string nestedMessage) : base(nestedMessage)
		{
			this.nestedName = nestedName;
			this.nestedMessage = nestedMessage;
		}

		public string GetNestedExceptionName() { return nestedName; }
		public string GetNestedExceptionMessage() { return nestedMessage; }
	}
}
