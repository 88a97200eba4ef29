using System;
using System.Data.OleDb;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// One dive location of a diver: a row of Locations_tab. formLocation reads and writes the
	/// name as location; a new location has the name "" until it is saved.
	/// </summary>
	public class Location : LoadableObject
	{
		public static readonly string[] Columns = { "DiverId", "Location", "State", "Country", "LastUpdated" };
		private int m_DiverId;
		private string m_Location = "";
		private string m_State = "";
		private string m_Country = "";
		private DateTime m_LastUpdated = DateTime.Now;

		public Location(int id) : base(id)
		{
		}

		public int DiverId { get { EnsureLoaded(); return m_DiverId; } set { EnsureLoaded(); m_DiverId = value; isDirty = true; } }
		public string location { get { EnsureLoaded(); return m_Location; } set { EnsureLoaded(); m_Location = value; isDirty = true; } }
		public string State { get { EnsureLoaded(); return m_State; } set { EnsureLoaded(); m_State = value; isDirty = true; } }
		/// <summary>A country name as Countries lists it.</summary>
		public string Country { get { EnsureLoaded(); return m_Country; } set { EnsureLoaded(); m_Country = value; isDirty = true; } }
		public DateTime LastUpdated { get { EnsureLoaded(); return m_LastUpdated; } set { EnsureLoaded(); m_LastUpdated = value; isDirty = true; } }

		/// <summary>
		/// The name, so that a combo of locations shows and matches names.
		/// </summary>
		public override string ToString()
		{
			return location;
		}

		protected override void doLoad()
		{
			Connection.LoadRecord(this, Connection.logConnection, "Locations_tab", "Id", ID, Columns);
		}

		protected override void doSave()
		{
			Connection.SaveRecord(this, Connection.logConnection, "Locations_tab", "Id", ID, isNewObject, Columns);
		}
	}

	/// <summary>
	/// The locations of one diver (formMain.locations), backed by Locations_tab and limited by
	/// DiverId, in name order. A location saved in formLocation is added at the end.
	/// </summary>
	public class Locations : LoadableObjectList
	{
		/// <summary>
		/// Shared by all instances, like DecoStops.maxId: LoadMaxId must run before getNextId.
		/// </summary>
		protected static int maxId = 0;

		public Locations(int diverId)
		{
			this.TableName = "Locations_tab";
			this.IdColumnName = "Id";
			this.OrderByColumnName = "Location";

			this.restricted = true;
			this.RestrictionColumnName = "DiverId";
			this.RestrictionValue = diverId;

			Construct(diverId);
		}

		public static int getNextId()
		{
			maxId++;
			return maxId;
		}

		public static void LoadMaxId()
		{
			ReadMaxId(Connection.logConnection, "Locations_tab", "Id", ref maxId);
		}

		protected override LoadableObject CreateNewObject(int anId)
		{
			return new Location(anId);
		}

		public Location getLocation(int i)
		{
			EnsureLoaded();
			return (Location)ListContents[i];
		}

		/// <summary>
		/// The location of that name, as a dive stores it; null when there is none.
		/// </summary>
		public Location getNameLocation(string name)
		{
			for (int i = 0; i < Count; i++)
			{
				if (getLocation(i).location == name)
					return getLocation(i);
			}
			return null;
		}
	}
}
