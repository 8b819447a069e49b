/*
 * Finds the other scripts that use a given object map file and are checked out by the current
 * user, and gives their count and a comma-separated list of their names. All the work happens in
 * the constructor, so the getters return results fixed at construction.
 */
using System;
using System.Collections;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.VisualStudio.Cm
{
	/// <summary>
	/// searches for scripts that are using the same object map as the 
	/// object map passed in
	/// </summary>
	class SharedMapStats
	{
		private const int MAP_FILE_TYPE = 4;

		private int m_nSharedScriptCount;
		private string m_sSharedScripts;
		private string m_sDatastoreLocation;
		private DiskObj m_file;
		/// <summary>
		/// Name of one script to leave out of the results, or null to count every matching script.
		/// </summary>
		private string m_sFilter;
		public SharedMapStats(DiskObj file, string sDatastore, string sFilter)
		{
			m_sFilter = sFilter;
			m_file = file;
			m_sDatastoreLocation = sDatastore;
			FindScriptsSharingMap();
		}
		public SharedMapStats (DiskObj file, string sDatastore)
		{
			m_file = file;
			m_sDatastoreLocation = sDatastore;
			FindScriptsSharingMap();
		}
		public int GetSharedScriptCount()
		{
			return m_nSharedScriptCount;
		}
		public string GetSharedScripts()
		{
			return m_sSharedScripts;
		}

		private void FindScriptsSharingMap()
		{
			// Results start as a single space and a count of zero. They stay that way when the map
			// file is not checked out by the current user or IsSharedMap rejects it.
			m_sSharedScripts = " ";
			bool bIsSharedMap = IsSharedMap(m_file);
			ClearCaseState fileState = ClearCase.GetInstance().GetState(m_file.GetPath());
			if (!fileState.IsCheckedOutSelf())
			{
                return;
			}
			if (bIsSharedMap)
			{
                DatastoreDefinition definition = DatastoreDefinition.Get(m_sDatastoreLocation);

                // probably stale, let's force a refresh
                DatastoreDefinition.Refresh(m_sDatastoreLocation);

				string sMapName = m_file.GetName();
				IEnumerator scripts = definition.GetObjectMapScripts(sMapName); 
				while (scripts.MoveNext())
				{
					string sScriptName = (string) scripts.Current;
					string sFilePath = FileManager.GetScriptFile(m_sDatastoreLocation,
																 sScriptName,
																 "vb");
					ClearCaseState state = ClearCase.GetInstance().GetState(sFilePath);
					if (state.IsCheckedOutSelf())
					{
						//
						// Do not count current script
						//
						if ((m_sFilter != null) && (m_sFilter.CompareTo(sScriptName) == 0))
						{						
							continue;
						}
						// Each name after the first is preceded by a comma, so scripts A and B
						// give " A, B" with a count of 2.
						if (m_nSharedScriptCount != 0)
						{
							m_sSharedScripts += ", ";
						}
						m_sSharedScripts += sScriptName;
						++m_nSharedScriptCount;
					}
				}
			}
		}
		

		public static bool IsSharedMap(DiskObj file)
		{    
            if (FileManager.GetFileType(FileManager.GetFileSuffix(file.GetPath())) == MAP_FILE_TYPE) 
			{
				return true;
			} 
			else 
			{
				return false;
			}
		}
	}
}
