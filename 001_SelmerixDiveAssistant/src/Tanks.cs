namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// The gas cylinders of one dive, backed by GasMixes_tab and limited by DiveId.
	/// </summary>
	public class Tanks : LoadableObjectList
	{
		/// <summary>
		/// Shared by all instances; LoadMaxId must run before getNextId.
		/// </summary>
		protected static int maxId = 0;

		public Tanks(int diveId)
		{
			this.TableName = "GasMixes_tab";
			this.IdColumnName = "Cylinder";
			this.OrderByColumnName = "Cylinder";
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
			ReadMaxId(Connection.logConnection, "GasMixes_tab", "Cylinder", ref maxId);
		}

		protected override LoadableObject CreateNewObject(int anId)
		{
			return new Tank(anId, ID);
		}

		/// <summary>
		/// Get the tank at place i in the list
		/// </summary>
		public Tank getTank(int i)
		{
			EnsureLoaded();
			return (Tank)ListContents[i];
		}

		/// <summary>
		/// Removes the tank from the list and the table; a tank paired with the handheld is queued
		/// for deletion there as "Air", the type SyncGasMixes reads.
		/// </summary>
		public void DeleteTank(Tank tank)
		{
			DeleteObject(tank, "SynchronizeGasMixes_tab", "Air");
		}
	}
}
