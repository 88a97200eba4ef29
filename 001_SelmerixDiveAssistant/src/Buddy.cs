using System;
using System.Xml;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// One of a diver's buddies: a row of BuddyList_tab. The exchange reads and writes its fields
	/// directly and stores it with SaveToDatabase and SaveToXML.
	/// </summary>
	public class Buddy : LoadableObject
	{
		private static readonly string[] columns = { "DiverId", "FirstName", "LastName", "Type", "Organisation", "Qualification", "MembershipNumber", "LastUpdated" };
		private static readonly string[] handheldColumns = { "DiverId", "FirstName", "LastName", "Organisation", "Qualification", "MembershipNumber", "LastUpdated" };

		private int m_DiverId;
		private string m_FirstName = "";
		private string m_LastName = "";
		private string m_Type;
		private string m_Organisation = "";
		private string m_Qualification = "";
		private string m_MembershipNumber = "";
		private DateTime m_LastUpdated = DateTime.Now;

		public Buddy(int id, int diverId) : base(id)
		{
			m_DiverId = diverId;
		}

		public int DiverId { get { EnsureLoaded(); return m_DiverId; } set { EnsureLoaded(); m_DiverId = value; isDirty = true; } }
		public string firstName { get { EnsureLoaded(); return m_FirstName; } set { EnsureLoaded(); m_FirstName = value; isDirty = true; } }
		public string lastName { get { EnsureLoaded(); return m_LastName; } set { EnsureLoaded(); m_LastName = value; isDirty = true; } }
		/// <summary>Kept on the desktop only; null for a buddy read from the handheld.</summary>
		public string Type { get { EnsureLoaded(); return m_Type; } set { EnsureLoaded(); m_Type = value; isDirty = true; } }
		public string Organisation { get { EnsureLoaded(); return m_Organisation; } set { EnsureLoaded(); m_Organisation = value; isDirty = true; } }
		public string Qualification { get { EnsureLoaded(); return m_Qualification; } set { EnsureLoaded(); m_Qualification = value; isDirty = true; } }
		public string MembershipNumber { get { EnsureLoaded(); return m_MembershipNumber; } set { EnsureLoaded(); m_MembershipNumber = value; isDirty = true; } }
		public DateTime LastUpdated { get { EnsureLoaded(); return m_LastUpdated; } set { EnsureLoaded(); m_LastUpdated = value; isDirty = true; } }

		public override string ToString()
		{
			return firstName + " " + lastName;
		}

		protected override void doLoad()
		{
			Connection.LoadRecord(this, Connection.logConnection, "BuddyList_tab", "Id", ID, columns);
		}

		protected override void doSave()
		{
			m_LastUpdated = DateTime.Now;
			Connection.SaveRecord(this, Connection.logConnection, "BuddyList_tab", "Id", ID, isNewObject, columns);
		}

		/// <summary>
		/// Writes the buddy under its ID as it stands, keeping its LastUpdated; a handheld buddy
		/// (Type null) leaves the desktop's Type as it is.
		/// </summary>
		public bool SaveToDatabase(bool isNew)
		{
			return Connection.SaveRecord(this, Connection.logConnection, "BuddyList_tab", "Id", ID, isNew, m_Type == null && !isNew ? handheldColumns : columns);
		}

		/// <summary>
		/// Appends a buddy element under parent, with ppcId as its id.
		/// </summary>
		public bool SaveToXML(int ppcId, XmlDocument doc, XmlNode parent)
		{
			try
			{
				XmlNode node = SyncTable.AddElement(doc, parent, "buddy", null);
				SyncTable.AddElement(doc, node, "buddy_id", ppcId.ToString());
				SyncTable.AddElement(doc, node, "diver_id", m_DiverId.ToString());
				SyncTable.AddElement(doc, node, "first_name", m_FirstName);
				SyncTable.AddElement(doc, node, "last_name", m_LastName);
				SyncTable.AddElement(doc, node, "organisation", m_Organisation);
				SyncTable.AddElement(doc, node, "qualification", m_Qualification);
				SyncTable.AddElement(doc, node, "membershipnumber", m_MembershipNumber);
				SyncTable.AddElement(doc, node, "lastupdated", Connection.DateString(m_LastUpdated));
				return true;
			}
			catch (Exception e)
			{
				Log.LogEntry("Exception:" + e.Message, "Buddy", "SaveToXML");
				return false;
			}
		}
	}

	/// <summary>
	/// The buddies of one diver (BuddyList_tab by DiverId), by last name.
	/// </summary>
	public class Buddies : LoadableObjectList
	{
		protected static int maxId = 0;

		public Buddies(int diverId)
		{
			this.TableName = "BuddyList_tab";
			this.OrderByColumnName = "LastName";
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
			LoadableObjectList.ReadMaxId(Connection.logConnection, "BuddyList_tab", "Id", ref maxId);
		}

		protected override LoadableObject CreateNewObject(int anId)
		{
			return new Buddy(anId, ID);
		}

		public Buddy getBuddy(int i)
		{
			EnsureLoaded();
			return (Buddy)ListContents[i];
		}
	}
}
