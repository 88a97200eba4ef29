namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// The id counter of the diver qualifications (DiverQualifications_tab), which no window
	/// shows; the exchange reloads it.
	/// </summary>
	public class DiveQualifications
	{
		protected static int maxId = 0;

		public static void LoadMaxId()
		{
			LoadableObjectList.ReadMaxId(Connection.logConnection, "DiverQualifications_tab", "Id", ref maxId);
		}
	}

	/// <summary>
	/// The id counter of the kit service history (KitServiceHistory_tab), which no window shows;
	/// the exchange reloads it.
	/// </summary>
	public class KitServiceHistories
	{
		protected static int maxId = 0;

		public static void LoadMaxId()
		{
			LoadableObjectList.ReadMaxId(Connection.logConnection, "KitServiceHistory_tab", "Id", ref maxId);
		}
	}
}
