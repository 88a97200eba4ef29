namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// The photos of one dive, backed by Photos_tab and limited by DiveId.
	/// </summary>
	public class Photos : LoadableObjectList
	{
		/// <summary>
		/// Shared by all instances; LoadMaxId must run before getNextId.
		/// </summary>
		protected static int maxId = 0;

		public Photos(int diveId)
		{
			this.TableName = "Photos_tab";
			this.OrderByColumnName = "Id";
			this.restricted = true;
			this.RestrictionColumnName = "DiveId";
			this.RestrictionValue = diveId;
			Construct(diveId);
		}

		public static int getNextId()
		{
			maxId++;
			return maxId;
		}

		public static void LoadMaxId()
		{
			ReadMaxId(Connection.logConnection, "Photos_tab", "Id", ref maxId);
		}

		protected override LoadableObject CreateNewObject(int anId)
		{
			return new Photo(anId, ID);
		}

		/// <summary>
		/// Get the photo at place i in the list
		/// </summary>
		public Photo getPhoto(int i)
		{
			EnsureLoaded();
			return (Photo)ListContents[i];
		}
	}
}
