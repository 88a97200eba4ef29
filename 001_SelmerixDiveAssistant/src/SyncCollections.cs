namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// The diver qualifications (DiverQualifications_tab), which no window shows; the exchange
	/// numbers them from the table itself, so formSync's reload of the id counters keeps none.
	/// </summary>
	public class DiveQualifications
	{
		public static void LoadMaxId()
		{
		}
	}

	/// <summary>
	/// The kit service history (KitServiceHistory_tab), which no window shows; the exchange
	/// numbers it from the table itself, so formSync's reload of the id counters keeps none.
	/// </summary>
	public class KitServiceHistories
	{
		public static void LoadMaxId()
		{
		}
	}
}
