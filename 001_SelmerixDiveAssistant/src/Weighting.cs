using System;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// A weighting the diver uses, e.g. "Wetsuit, salt water" with its weight: a row of
	/// Weightings_tab. A dive keeps the weight as text (Dive.Weight).
	/// </summary>
	public class Weighting : LoadableObject
	{
		private static readonly string[] columns = { "DiverId", "Name", "Weight", "LastUpdated" };

		private int m_DiverId;
		private string m_Name = "";
		private string m_Weight = "";
		private DateTime m_LastUpdated = DateTime.Now;

		public Weighting(int id, int diverId) : base(id)
		{
			m_DiverId = diverId;
		}

		public string Name { get { EnsureLoaded(); return m_Name; } set { EnsureLoaded(); m_Name = value; isDirty = true; } }
		public string Weight { get { EnsureLoaded(); return m_Weight; } set { EnsureLoaded(); m_Weight = value; isDirty = true; } }

		protected override void doLoad()
		{
			Connection.LoadRecord(this, Connection.logConnection, "Weightings_tab", "Id", ID, columns);
		}

		protected override void doSave()
		{
			m_LastUpdated = DateTime.Now;
			Connection.SaveRecord(this, Connection.logConnection, "Weightings_tab", "Id", ID, isNewObject, columns);
		}
	}

	/// <summary>
	/// The weightings of one diver (Weightings_tab by DiverId), by name.
	/// </summary>
	public class Weightings : LoadableObjectList
	{
		protected static int maxId = 0;

		public Weightings(int diverId)
		{
			this.TableName = "Weightings_tab";
			this.OrderByColumnName = "Name";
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
			LoadableObjectList.ReadMaxId(Connection.logConnection, "Weightings_tab", "Id", ref maxId);
		}

		protected override LoadableObject CreateNewObject(int anId)
		{
			return new Weighting(anId, ID);
		}

		public Weighting getWeighting(int i)
		{
			EnsureLoaded();
			return (Weighting)ListContents[i];
		}
	}
}
