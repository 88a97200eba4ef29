namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// Stand-in for the maker's licence key check, which can't be had: it always answers
	/// unregistered, so the free edition's limits stay in force.
	/// </summary>
	public class Registration
	{
		public bool isRegistered()
		{
			return false;
		}
	}
}
