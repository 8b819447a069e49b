using System;
using System.Runtime.InteropServices;
using System.IO;

using EnvDTE;


using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.VisualStudio.Cm
{
	// This makes it possible for rftclrclient
	// to control which type of file is instantiated.
	// You would think that you could make a static property
	// to the classes for  methods... but no such luck.
	// this is the next best thing.
	[ComVisible(false)]
	public class FileVBMaker : IFileMaker
	{
		// this flag will determine the kind of operation for a script.
		// the reason for this is that if we are doing a remote checkout,
		// we will not have an editor for the project.
		// pay attention that those offer pretty much the same functional.
		// however when we rename scripts AND we have an editor, we can play with the editor
		// to the file but we can't when the script is not open.
		private bool	m_bUseEditor;
		
		/// <summary>
		/// Builds the script definition path by placing the datastore-relative part of the script
		/// under the datastore definition folder and swapping its extension for the definition
		/// suffix.
		/// </summary>
		private string GetScriptDefinitionFromScript(string sDatastore, string sScriptLocation)
		{
			string sDef = sDatastore + Path.DirectorySeparatorChar + FileManager.GetFileDataStoreLocation(3);
			int iLength = sScriptLocation.Length - sDatastore.Length;
			// Returns null when the script path is shorter than the datastore path.
			if (iLength < 0)
			{
				return null;
			}
			
			sDef += sScriptLocation.Substring(sDatastore.Length, iLength);
			
			// remove the file extension
			int iPos = sDef.LastIndexOf('.');
			// Assumes the path has a dot; with none, iPos is -1 and Substring throws.
			sDef = sDef.Substring(0, iPos);
			sDef += "." + FileManager.GetFileSuffix(3);
			return sDef;
		}

		// This method instantiates a file object
		public IFileContent Instantiate(string sLocation, bool bUseEditor)
		{
			// Stored in a field, so the last call decides the mode for this instance.
			m_bUseEditor = bUseEditor;
			string dl = DatastoreDefinition.GetDatastorePathForFile(new System.IO.FileInfo(sLocation));
				
			// lookup the dte object just in case we need it.
			DTE	dte		= CMDTEHolder.GetInstance().GetDTE();

			// we have a datastore and we have the associated client.
			if (dl != null)
			{
				// Helpers are checked first, so a helper is never treated as a script.
				if (FileManager.IsHelper(dl, sLocation))
				{
					// we must have a helper, so return teh FileHelper object.
					return new FileHelper(sLocation);	
				}
				else
				{
					// see if a datastore project file exists
					string sScriptDef = GetScriptDefinitionFromScript(dl, sLocation);
					// The choice between script and plain VB depends on whether the script's
					// definition exists.
					if (new DiskObj(sScriptDef).Exists())
					{
						// yes, it is a script
						// if we are not using an editor, don't use FileScript.
						if (m_bUseEditor)
						{
							return new FileScript(dte);
						}
						else
						{
							return new FileScriptNoEditor(sLocation);
						}
					}
					else
					{
						// the project file was not there.
						if (m_bUseEditor)
						{
							return new FileVB(dte);
						}
						else
						{
							return new FileVBNoEditor(sLocation);
						}
					}
				}
			}  // datastore project file
            // Files outside any datastore get no content handler.
            return null;
		}
	}
}
