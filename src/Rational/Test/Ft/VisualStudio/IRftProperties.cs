using System;
using System.Runtime.InteropServices;

namespace Rational.Test.Ft.VisualStudio
{
	#region interface for Template Editor
	/// <summary>
	/// Interface for the rft_props automation component for
	/// template editor
	/// </summary>
	[Guid("E18F8881-5B1D-409d-9FAC-F8B1BEF20EA6")]
	public interface IRftProperties
	{
		/// <summary>
		/// Initialize the Property Manager.
		/// </summary>
		void InitTemplateManager(string datastore,string language);

		/// <summary>
		/// Ask for the type of the first template in the list.
		/// </summary>
		string GetFirstTemplateType();

		/// <summary>
		/// Ask the type of the next template in the list.
		/// </summary>
		string GetNextTemplateType();

		/// <summary>
		/// Ask for template text corresponding to given template type.
		/// </summary>
		string GetTemplateText(string type);

		/// <summary>
		/// Sets the text of given template type.
		/// </summary>
		void SetTemplateText(string type, string content);

		/// <summary>
		/// Returns the default value of given template type.
		/// </summary>
		string GetDefaultTemplateText(string type);

		/// <summary>
		/// Opens the given template in the script editor.
		/// </summary>
		void OpenTemplateInEditor(string type);
		#endregion

		#region properties for Datastore/Binder/Map/Datapool
		/// <summary>
		/// Prepare DatastoreTap for properties management.
		/// </summary>
		void InitDatastoreProperties(string datastore);

		/// <summary>
		/// Prepare DatastoreTap for properties management.
		/// </summary>
		void InitScriptProperties(string datastore,string script);

		/// <summary>
		/// Ask user for map name.
		/// </summary>
		string AskTestObjectMapName(string datastore,string suggested);

		/// <summary>
		/// Ask user for map name.
		/// </summary>
		string AskBaseClassName(string datastore, string language, string suggested, bool forDatastore);

		/// <summary>
		/// Ask user for test datapool name.
		/// </summary>
		string AskTestDatapoolName(string datastore, string suggested, bool forDatastore);

		/// <summary>
		/// Get default base class name for script and helper classes defined as resource.
		/// </summary>
		string GetDefaultDatastoreBaseClassName();

		/// <summary>
		/// Get base class name for script and helper classes attached to created script.
		/// </summary>
		string GetDatastoreBaseClassName();

		/// <summary>
		/// Set base class name for script and helper classes attached to created script.
		/// </summary>
		void SetDatastoreBaseClassName(string name);

		/// <summary>
		/// Get version of Functional Tester in datastore.
		/// </summary>
		string GetDatastoreVersion();

		/// <summary>
		/// Get default map name for script files created from script editor.
		/// </summary>
		string GetDefaultDatastoreMapName();

		/// <summary>
		/// Get map name for script files created from script editor.
		/// </summary>
		string GetDatastoreMapName();

		/// <summary>
		/// Set map name for script files created from script editor.
		/// </summary>
		void SetDatastoreMapName(string name);


		/// <summary>
		/// Set local script properties.
		/// </summary>
		void SetScriptProperties(string superclass,string testdatapool);


		/// <summary>
		/// get script properties
		/// </summary>
		void GetScriptProperties(out string superclass,out string datapool,out string map);

		/// <summary>
		/// Get default superclass name for script.
		/// </summary>
		string GetDefaultScriptBaseClassName();

		/// <summary>
		/// Get project name from datastore.
		/// </summary>
		string GetProjectName(string datastore);

		/// <summary>
		/// Get project path from datastore.
		/// </summary>
		string GetProjectPath(string datastore);

		/// <summary>
		/// Get control source UID in datastore.
		/// </summary>
		string GetScriptSourceUID(string datastore);

		/// <summary>
		/// Get display name of control source via UID.
		/// </summary>
		string GetScriptSourceName(string srcUID);

		/// <summary>
		/// Get control source UID in datastore.
		/// </summary>
		string GetScriptSourcePath(string srcUID);

		/// <summary>
		/// Get default datapool name for new script/datapool.
		/// </summary>
		string GetDefaultDatapoolName();

		/// <summary>
		/// Get selected iterator class name for new datapools.
		/// </summary>
		string GetIteratorClass();

		/// <summary>
		/// Set iterator class name for new datapools.
		/// </summary>
		void SetIteratorClass(string iteratorclass);
		#endregion

	}
}
