namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// The time between two dives, split into days, hours and minutes.
	/// </summary>
	public class SurfaceInterval
	{
		public int Days;
		public int Hours;
		public int Minutes;
	}
}
