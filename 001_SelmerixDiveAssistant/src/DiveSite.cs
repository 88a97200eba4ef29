using System;
using System.Data.OleDb;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// One dive site at a location: a row of DiveSites_tab.
	/// </summary>
	public class DiveSite : LoadableObject
	{
		public static readonly string[] Columns = { "LocationId", "Name", "LastUpdated" };
		private int m_LocationId;
		private string m_Name = "";
		private DateTime m_LastUpdated = DateTime.Now;

		public DiveSite(int id) : base(id)
		{
		}

		public int LocationId { get { EnsureLoaded(); return m_LocationId; } set { EnsureLoaded(); m_LocationId = value; isDirty = true; } }
		public string Name { get { EnsureLoaded(); return m_Name; } set { EnsureLoaded(); m_Name = value; isDirty = true; } }
		public DateTime LastUpdated { get { EnsureLoaded(); return m_LastUpdated; } set { EnsureLoaded(); m_LastUpdated = value; isDirty = true; } }

		public override string ToString()
		{
			return Name;
		}

		protected override void doLoad()
		{
			Connection.LoadRecord(this, Connection.logConnection, "DiveSites_tab", "Id", ID, Columns);
		}

		protected override void doSave()
		{
			Connection.SaveRecord(this, Connection.logConnection, "DiveSites_tab", "Id", ID, isNewObject, Columns);
		}
	}

	/// <summary>
	/// The dive sites of one location, backed by DiveSites_tab and limited by LocationId, in
	/// name order. Made afresh from the table wherever the sites are listed.
	/// </summary>
	public class DiveSites : LoadableObjectList
	{
		/// <summary>
		/// Shared by all instances, like DecoStops.maxId: LoadMaxId must run before getNextId.
		/// </summary>
		protected static int maxId = 0;

		public DiveSites(int locationId)
		{
			this.TableName = "DiveSites_tab";
			this.IdColumnName = "Id";
			this.OrderByColumnName = "Name";

			this.restricted = true;
			this.RestrictionColumnName = "LocationId";
			this.RestrictionValue = locationId;

			Construct(locationId);
		}

		public static int getNextId()
		{
			maxId++;
			return maxId;
		}

		public static void LoadMaxId()
		{
			ReadMaxId(Connection.logConnection, "DiveSites_tab", "Id", ref maxId);
		}

		protected override LoadableObject CreateNewObject(int anId)
		{
			return new DiveSite(anId);
		}

		public DiveSite getDiveSite(int i)
		{
			EnsureLoaded();
			return (DiveSite)ListContents[i];
		}
	}
}
