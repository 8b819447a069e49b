using System;
using System.Collections;

namespace Rational.Test.Ft.Cm
{
	/// <summary>
	/// The file makers registered by file suffix.
	/// </summary>
	public class FileFactory
	{
		private static FileFactory instance;
		private readonly Hashtable makers = new Hashtable();

		public static FileFactory GetInstance()
		{
			if (instance == null)
				instance = new FileFactory();
			return instance;
		}

		public void Register(string suffix, IFileMaker maker)
		{
			makers[suffix.ToLowerInvariant()] = maker;
		}
	}
}
