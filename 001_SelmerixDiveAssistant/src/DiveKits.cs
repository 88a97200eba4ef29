namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// The kit items of one diver, backed by DiveKit_tab and limited by DiverId.
	/// </summary>
	public class DiveKits : LoadableObjectList
	{
		protected static int maxId = 0;

		public DiveKits(int diverId)
		{
			this.TableName = "DiveKit_tab";
			this.OrderByColumnName = "Id";
			this.restricted = true;
			this.RestrictionColumnName = "DiverId";
			this.RestrictionValue = diverId;
			Construct(diverId);
		}

		public static void LoadMaxId()
		{
			ReadMaxId(Connection.logConnection, "DiveKit_tab", "Id", ref maxId);
		}

		protected override LoadableObject CreateNewObject(int anId)
		{
			return new DiveKit(anId, ID);
		}

		/// <summary>
		/// Get the kit item at place i in the list
		/// </summary>
		public DiveKit getDiveKit(int i)
		{
			EnsureLoaded();
			return (DiveKit)ListContents[i];
		}
	}
}
