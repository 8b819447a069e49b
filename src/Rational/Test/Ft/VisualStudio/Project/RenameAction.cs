using System;
using System.Collections;
using System.Windows.Forms;
using EnvDTE;
using System.IO;
using Rational.Test.Ft;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Vhdc;
using Rational.Test.Ft.VisualStudio.Cm;
using Rational.Test.Ft.VisualStudio.Dialogs;
using Rational.Test.Ft.Cm;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Project
{
	/// <summary>
	/// Action to rename a test asset or folder.
	/// </summary>
	internal class RenameAction : BaseAction
	{
		private string oldFilePath;
		private string newFilePath;
		private int type;

		private PathUtil m_util = new PathUtil();

		/// <summary>
		/// Class constructor.
		/// </summary>
		public RenameAction( string oldFilePath, string newFilePath, int type )
		{
			this.oldFilePath = oldFilePath;
			this.newFilePath = newFilePath;
			this.type = type;
		}

		protected bool IsLog( String sPath )
		{
			// Any path containing "_logs" anywhere counts as a log, not only one that ends with
			// it.
			if ( sPath.LastIndexOf( "_logs" ) == -1 )
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Entry point for the rename command.
		/// </summary>
		public bool Run()
		{
			UIFeedback uiFeedback = new UIFeedback();

			try
			{
				Automation automation = new Automation();
			
				StateCache.GetInstance().Enable();

				// Only SCRIPT, FILE and PROJECT are handled; any other value does nothing and Run
				// still returns true.
				switch ( type )
				{
					case SCRIPT:
						ScriptDefinition def = m_util.GetScriptDefinitionFromScriptFileName(oldFilePath);
						CMScriptTransaction scriptTransaction = new CMScriptTransaction(def, uiFeedback);

						// The new name is made datastore-relative, its extension is stripped and
						// its slashes become dots before the rename.
						string newDatastoreRelativeName = m_util.StripExtension(m_util.GetDatastoreRelativeFileName(def.GetDatastore(), newFilePath));
						newDatastoreRelativeName = m_util.ConvertSlashToDot(newDatastoreRelativeName);
						scriptTransaction.RenameTo(newDatastoreRelativeName);

						// The editor holding the renamed script is closed, because its file path
						// no longer exists.
						automation.CloseActive(false);
						
						break;

					case FILE:  // folder or non-vp file

						DiskObj diskObj = new DiskObj( oldFilePath );

						String datastore = m_util.GetDatastoreFromFileName( oldFilePath );

						if ( diskObj.IsDirectory() )  // either a log or a normal folder
						{
							if ( IsLog( oldFilePath ) ) // check if this is a log
							{
								CMFileTransaction logTransaction = new CMFileTransaction( oldFilePath );

								String dest = new DiskObj( newFilePath ).GetPath();

								logTransaction.RenameToAbsolute( dest );
							}
							else  // if not a log then a folder
							{
								// A folder with any entry in it is never renamed; the user gets a
								// message, and Run returns false.
								String[] childFiles = Directory.GetFileSystemEntries( oldFilePath, "*.*" );

								if (childFiles.Length > 0)
								{
									String msg = Message.Fmt("vs.renameaction.renamedir");

									String title = Message.Fmt("ide.tool_title");

									MessageBox.Show( msg, title );
									return false;
								}
								else
								{
									ArrayList listItems = new ArrayList();
									listItems.Add( oldFilePath );
								
									// verify the new folder name meets the rules for our world
									try
									{
										// A failed name check is rethrown as ClearCaseException so
										// the catch in Run shows its message and returns false.
										ScriptDefinition.VerifyTestFolderName(DatastoreDefinition.GetDatastoreRelativeName(new FileInfo(newFilePath)), "vb");
									}
									catch (Exception ee)
									{
										throw new ClearCaseException(ee.Message);
									}

									CMListTransaction dirTransaction = new CMListTransaction( datastore, uiFeedback );

									dirTransaction.MakeListFromPaths( listItems.GetEnumerator() );

									dirTransaction.RenameTo( newFilePath );
								}
							}
						}
						else  // non vp file
						{
							int fileType = FileManager.GetFileType( FileManager.GetFileSuffix( oldFilePath ) );

							CMFileTransaction fileTransaction = new CMFileTransaction( oldFilePath, uiFeedback );

							FileInfo newFileInfo = new FileInfo(newFilePath);
							String basename = m_util.StripExtension(newFileInfo.Name);

							// if renaming the default map, the default map name must change too; get old map name
							string oldMapRel = DatastoreDefinition.GetDatastoreRelativeName(new FileInfo(oldFilePath));
							bool renamingDefaultMap = false;

							// Whether this is the default map has to be settled before the rename,
							// while the old name still matches the stored one.
							if(fileType == 4) // map
							{
								//need to change default map name?
								string defaultMapName = Datastore.GetDefaultMapName(datastore);
								if (defaultMapName != null)
								{
									// The stored default map name may begin with a backslash,
									// which the relative name lacks, so it is dropped before
									// comparing.
									if (defaultMapName.StartsWith("\\"))
										defaultMapName = defaultMapName.Substring(1);
									if (defaultMapName.Equals(oldMapRel))
										renamingDefaultMap = true;
								}
							}

							// Only the base name without its extension is passed; the transaction
							// keeps the file in its current folder.
							fileTransaction.RenameTo( basename );

							if ( fileType != 4 ) // close the active editor if not a map
							{
								automation.CloseActive(false);
							}

							if ( fileType == 42 ) // datapool
							{
								// The references are updated after the rename, so scripts are
								// moved to a name that already exists on disk.
								UpdateDatapoolReferences( datastore );
							}
							else if ( fileType == 4 ) // map
							{
								UpdateMapReferences( datastore );
							}
							
							if(renamingDefaultMap)
							{
								string newMapRel = DatastoreDefinition.GetDatastoreRelativeName(newFileInfo);
								// The new default map name is stored with a leading backslash,
								// matching the form read at the start.
								Datastore.SetDefaultMapName(datastore,"\\"+newMapRel);
							}
						}

						break;


					case PROJECT:
						ArrayList listVsItems = new ArrayList();
						ArrayList listNewProject = new ArrayList();

						// Both the project file and the paired VB project file are renamed in one
						// transaction rooted at the project's folder.
						String location = GetProjectDirectory( oldFilePath );

						listVsItems.Add(GetProjectName(oldFilePath));
						listNewProject.Add(GetProjectName(newFilePath));

						listVsItems.Add(GetVBProjectName(oldFilePath));
						listNewProject.Add(GetVBProjectName(newFilePath));

						CMListTransaction projectTransaction = new CMListTransaction( location, uiFeedback );

						projectTransaction.MakeListFromPaths( listVsItems.GetEnumerator() );

						projectTransaction.RenameTo( listNewProject.GetEnumerator() );

						break;
				}
			}
			catch (ClearCaseException cce1)
			{
				// Only ClearCaseException is caught here; any other exception leaves Run, and the
				// finally block still runs.
				String cce_msg = cce1.Message;

				if (cce_msg != null && cce_msg.Length > 0)
					MessageBox.Show(cce_msg);

				return false;
			}
			finally
			{
				// The feedback object and the state cache are released on every path, including
				// errors.
				uiFeedback.Done();

				StateCache.GetInstance().Disable();
			}

			return true;
		}

		/// <summary>
		/// Update all the references to this map.
		/// </summary>
		protected void UpdateMapReferences( String sDatastore )
		{
			String relativeFileName = m_util.GetDatastoreRelativeFileName( sDatastore, oldFilePath );

			System.Collections.IEnumerator scriptList = null;

			DatastoreDefinition dd = DatastoreDefinition.Get(sDatastore);
			// Refresh runs after Get, so dd may be an instance fetched before the refresh.
			DatastoreDefinition.Refresh(sDatastore);  /// make sure we have refresh def.
			scriptList = dd.GetObjectMapScripts(relativeFileName);



			PathUtil util = new PathUtil();

			String mapname = newFilePath;

			// This check was added because a rename action on a map was causing
			// the full path to be set as the map reference in the script.
			// This was causing deployed assets to fail.
			if (sDatastore.Length < mapname.Length)
			{
				mapname = util.GetDatastoreRelativeFileName(sDatastore, mapname);
			}
			
			scriptList.Reset();
			while( scriptList.MoveNext() )
			{
				String absoluteScriptName = (String)scriptList.Current;

				ScriptDefinition def = ScriptDefinition.Load( sDatastore, absoluteScriptName );

				CMBaseTransaction ccTransaction = new CMScriptTransaction( def );

				// Each script is checked out before its definition is rewritten, so Store writes
				// to a file under source control.
				ccTransaction.CheckoutIfNecessary("", true, false );
				def.SetMapName(mapname);

				ScriptDefinition.Store(def, def.GetScriptDefinitionFile());
			}

			Automation automation = new Automation();
			// Refreshed once after all scripts are updated, so the checked-out state shows in the
			// solution tree.
			automation.SourceCodeControlRefreshStatus();
		}

		/// <summary>
		/// Update all the references to this datapool.
		/// </summary>
		protected void UpdateDatapoolReferences( String sDatastore )
		{
			System.Collections.IEnumerator scriptList = null;

			String relativeFileName = m_util.GetDatastoreRelativeFileName( sDatastore, oldFilePath );

			DatastoreDefinition dd = DatastoreDefinition.Get(sDatastore);
			DatastoreDefinition.Refresh(sDatastore);  /// make sure we have refresh def.
			scriptList = dd.GetDatapoolScripts(relativeFileName);

			PathUtil util = new PathUtil();

			String datasetname = newFilePath;

			// This check was added because a rename action on a datapool was
			// causing the full path to be set as the datapool reference in the script.
			// This was causing deployed assets to fail.
			if (sDatastore.Length < datasetname.Length)
			{
				datasetname = util.GetDatastoreRelativeFileName(sDatastore, datasetname);
			}

			scriptList.Reset();
			while( scriptList.MoveNext() )
			{
				String absoluteScriptName = (String)scriptList.Current;

				ScriptDefinition def = ScriptDefinition.Load(sDatastore, absoluteScriptName);
				CMBaseTransaction ccTransaction = new CMScriptTransaction( def );

				ccTransaction.CheckoutIfNecessary("", true, false );

				def.SetDatasetName(datasetname);

				ScriptDefinition.Store(def, def.GetScriptDefinitionFile());
			}

			Automation automation = new Automation();
			automation.SourceCodeControlRefreshStatus();
		}

		private String GetProjectName( String sProjectLocation )
		{
			// Because of the +1, loc is 0 when there is no separator, which makes the method
			// return null.
			int loc = sProjectLocation.LastIndexOf( Path.DirectorySeparatorChar )+1;

			if ( loc > 0 )
			{
				return sProjectLocation.Substring( loc, sProjectLocation.Length - loc );
			}

			return null;
		}
		
		private String GetProjectDirectory( String sProjectLocation )
		{
			int loc = sProjectLocation.LastIndexOf( Path.DirectorySeparatorChar )+1;

			if ( loc > 0 )
			{
				// Ends before the last separator, e.g. "C:\a\p.csproj" gives "C:\a".
				return sProjectLocation.Substring( 0, loc-1 );
			}

			return null;
		}

		private String GetVBProjectName( String sProjectLocation )
		{
			// for now we need to remove the extension and append this string
			return m_util.StripExtension(GetProjectName( sProjectLocation )) + " - " + Message.Fmt("ide.tool_title") + ".vbproj";
		}
	}
}
