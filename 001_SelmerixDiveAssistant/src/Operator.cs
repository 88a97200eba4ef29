using System;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// A dive operator the diver has dived with: a row of Operators_tab. A dive keeps the
	/// operator's name as text (Dive.Operator).
	/// </summary>
	public class Operator : LoadableObject
	{
		private static readonly string[] columns = { "DiverId", "Name", "LastUpdated" };

		private int m_DiverId;
		private string m_Name = "";
		private DateTime m_LastUpdated = DateTime.Now;

		public Operator(int id, int diverId) : base(id)
		{
			m_DiverId = diverId;
		}

		public string Name { get { EnsureLoaded(); return m_Name; } set { EnsureLoaded(); m_Name = value; isDirty = true; } }

		protected override void doLoad()
		{
			Connection.LoadRecord(this, Connection.logConnection, "Operators_tab", "Id", ID, columns);
		}

		protected override void doSave()
		{
			m_LastUpdated = DateTime.Now;
			Connection.SaveRecord(this, Connection.logConnection, "Operators_tab", "Id", ID, isNewObject, columns);
		}
	}

	/// <summary>
	/// The operators of one diver (Operators_tab by DiverId), by name.
	/// </summary>
	public class Operators : LoadableObjectList
	{
		protected static int maxId = 0;

		public Operators(int diverId)
		{
			this.TableName = "Operators_tab";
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
			LoadableObjectList.ReadMaxId(Connection.logConnection, "Operators_tab", "Id", ref maxId);
		}

		protected override LoadableObject CreateNewObject(int anId)
		{
			return new Operator(anId, ID);
		}

		public Operator getOperator(int i)
		{
			EnsureLoaded();
			return (Operator)ListContents[i];
		}
	}
}
