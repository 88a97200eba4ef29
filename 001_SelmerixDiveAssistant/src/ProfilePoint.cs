namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// One point of a dive's depth profile: Time in seconds from the start, Depth in the dive's
	/// unit. Dive.DiveProfile stores the points as "time,depth|time,depth".
	/// </summary>
	public class ProfilePoint
	{
		public int Time;
		public float Depth;
	}
}
