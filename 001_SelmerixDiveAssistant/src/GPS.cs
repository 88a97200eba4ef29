namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// The GPS points of one dive, backed by GPS_tab and limited by DiveId.
	/// </summary>
	public class GPS : LoadableObjectList
	{
		/// <summary>
		/// Shared by all instances; LoadMaxId must run before getNextId.
		/// </summary>
		protected static int maxId = 0;

		public GPS(int diveId)
		{
			this.TableName = "GPS_tab";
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
			ReadMaxId(Connection.logConnection, "GPS_tab", "Id", ref maxId);
		}

		protected override LoadableObject CreateNewObject(int anId)
		{
			return new GPSCoordinate(anId, ID);
		}

		/// <summary>
		/// Get the GPS point at place i in the list
		/// </summary>
		public GPSCoordinate getCoordinate(int i)
		{
			EnsureLoaded();
			return (GPSCoordinate)ListContents[i];
		}

		/// <summary>
		/// Removes the point from the list and the table; a point paired with the handheld is
		/// queued for deletion there as "GPS", the type SyncGPS reads.
		/// </summary>
		public void DeleteCoordinate(GPSCoordinate coordinate)
		{
			DeleteObject(coordinate, "SynchronizeGPS_tab", "GPS");
		}
	}
}
