using System.IO;

using Rational.Test.Ft.Util;
using Rational.Test.Ft.Services;

using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Cm;

using EnvDTE;

using Rational.Test.Ft.Application;
namespace Rational.Test.Ft.VisualStudio.Cm
{
	// This class handles the renaming of a helper class
	public class FileHelper : IFileContent
	{
		// the file we are dealing with.
		private string m_sLocation;

		public FileHelper(string sLocation)
		{
			m_sLocation = sLocation;
		}

		/// <summary>
		/// The old name is not used; the helper is rebuilt from the new name after the files have
		/// been renamed.
		/// </summary>
		public void Update(string sOldScriptName, string sNewScriptName)
		{
			// lookup the currently selected datastore
			string sDatastore = DatastoreDefinition.GetDatastorePathForFile(new FileInfo(m_sLocation));
			// A file outside any datastore is left untouched.
			if (sDatastore != null)
			{
				// get the associated client object for the datastore.
				FtClient	client = FtClientManager.GetClient(sDatastore, false);
					
				//////////////////////////////////////////////////////////////
				// note the way this works, we need to recreate the helper class
				// after the files have been renamed.
				client.RecreateHelper(sNewScriptName);
			}
		}
	}
}
