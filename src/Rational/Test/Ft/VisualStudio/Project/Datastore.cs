using Rational.Test.Ft.VisualStudio;

namespace Rational.Test.Ft.VisualStudio.Project
{
	/// <summary>
	/// 	Keeps the default map preference of a datastore.
	/// </summary>
	internal class Datastore
	{
		/// <summary>
		/// The datastore path is appended to this name, so each datastore keeps its own preference
		/// key and the same path must be used to read it back.
		/// </summary>
		private const string DEFAULT_MAP_PREFERENCE_NAME = "datastore.default.map";

		/// <summary>
		///		Default constructor.
		///	</summary>
		///	<remarks>
		///		Since all defined methods are static, there is no need to create instance of this class.
		///	</remarks>
		public Datastore()
		{
		}


		/// <summary>
		/// 	Sets the default map 
		///		currently being used by this datastore viewer.
		/// </summary>
		/// <param name="datastorePath">Valid path to a datastore</param>
		/// <param name="map">Value is the name of the default map for the datastore</param>
		/// <remarks>Every writer's form ("\maps\a.rftmap", "maps\a.rftmap", "/maps/a.rftmap") is
		/// stored as one: a leading backslash and backslash separators.</remarks>
		public static void SetDefaultMapName(string datastorePath, string map)
		{
			PreferenceStore.GetPreferenceStore().SetValue(
				DEFAULT_MAP_PREFERENCE_NAME + datastorePath, "\\" + map.Replace('/', '\\').TrimStart('\\'));
		}

		/// <summary>
		///		Retrieves the default map 
		///		currently being used by this datastore viewer.
		/// </summary>
		/// <param name="datastorePath">Valid path to a datastore</param>
		public static string GetDefaultMapName(string datastorePath)
		{
			return PreferenceStore.GetPreferenceStore().GetString(
				DEFAULT_MAP_PREFERENCE_NAME + datastorePath);
		}


		/// <summary>
		///		Sets the default map to empty value
		///		currently being used by this datastore viewer.
		/// </summary>
		/// <param name="datastorePath">Valid path to a datastore</param>
		public static void ClearDefaultMapName(string datastorePath)
		{
			// Clearing stores an empty string rather than removing the key.
			PreferenceStore.GetPreferenceStore().SetValue(
				DEFAULT_MAP_PREFERENCE_NAME + datastorePath, "");
		}
	}
}
