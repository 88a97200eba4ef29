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
			maxId = SyncTable.MaxId("DiverQualifications_tab");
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
			maxId = SyncTable.MaxId("KitServiceHistory_tab");
		}
	}
}
