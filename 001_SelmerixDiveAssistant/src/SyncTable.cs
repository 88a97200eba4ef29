using System;
using System.Collections;
using System.Data.OleDb;
using System.Text;
using System.Xml;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// The steps the exchange helpers share, done as SyncGasMixes and SyncBuddies do them for their
	/// own records: the map table pairing handheld and desktop ids (Synchronize&lt;X&gt;_tab for a
	/// helper named Sync&lt;X&gt;), the handheld's deletes of one type, the handheld's records
	/// (a flat list under &lt;plural&gt;) and the desktop's records changed since the last exchange,
	/// then the export: handheld-new records stored, desktop-new ones sent, and where both sides
	/// changed a record the later change wins (a tie goes to the desktop). Parent ids are
	/// translated through the parent's helper. A helper names only its table, parent column,
	/// columns and record names; each column's XML name is the column name in lower case with "_"
	/// between words (DiveNo: dive_no).
	/// </summary>
	public abstract class SyncTable
	{
		/// <summary>
		/// One record in transit: its id, its parent's id and the other columns as text.
		/// </summary>
		protected class SyncRecord
		{
			public int Id;
			public int ParentId;
			public string[] Values;
			public DateTime LastUpdated;
		}

		private string tableName;
		private string parentColumn;
		private string[] columns;
		private string type;
		private string recordElement;
		private string listElement;
		private string mapTable;

		private ArrayList syncList = new ArrayList();
		private ArrayList ppcNew = new ArrayList();
		private ArrayList ppcUpdated = new ArrayList();
		private ArrayList desktopNew = new ArrayList();
		private ArrayList desktopUpdated = new ArrayList();
		private int maxPPC = 0;
		private int maxDesktop = 0;

		/// <param name="table">The data table; its id column is Id.</param>
		/// <param name="parent">The column holding the parent's id; null for the root.</param>
		/// <param name="columns">The other columns, LastUpdated left out.</param>
		/// <param name="type">The delete type and the result type, e.g. "Dive".</param>
		/// <param name="plural">The list element, e.g. "dives"; the max element is max_&lt;type&gt;id.</param>
		protected SyncTable(string table, string parent, string[] columns, string type, string plural)
		{
			this.tableName = table;
			this.parentColumn = parent;
			this.columns = columns;
			this.type = type;
			this.recordElement = type.ToLower();
			this.listElement = plural;
			this.mapTable = "Synchronize" + GetType().Name.Substring(4) + "_tab";
		}

		/// <summary>
		/// Reads the handheld's side and the desktop's changes since lastSynced; call before Export.
		/// </summary>
		protected void Import(XmlNode divelog, DateTime lastSynced, SyncResults results)
		{
			LoadMap();
			ProcessPPCDelete(divelog, results);
			LoadMap();
			LoadPPC(divelog);
			LoadDesktop(lastSynced);
		}

		private void LoadMap()
		{
			syncList.Clear();
			OleDbConnection conn = new OleDbConnection(Connection.logConnection);
			try
			{
				conn.Open();
				OleDbCommand cmd = new OleDbCommand("SELECT Desktop, PocketPC FROM " + mapTable, conn);
				OleDbDataReader reader = cmd.ExecuteReader();
				while (reader.Read())
					syncList.Add(new SynchronizeMap(reader.GetInt32(1), reader.GetInt32(0)));
				reader.Close();
			}
			catch (Exception e)
			{
				Log.LogEntry("Exception:" + e.Message, GetType().Name, "LoadMap");
			}
			finally
			{
				conn.Close();
			}
		}

		private void ProcessPPCDelete(XmlNode divelog, SyncResults results)
		{
			foreach (XmlNode node in divelog.SelectSingleNode("deletes").SelectNodes("delete"))
			{
				if (node.SelectSingleNode("type").InnerText != type)
					continue;
				int ppcId = int.Parse(node.SelectSingleNode("id").InnerText);
				int desktopId = GetDesktopId(ppcId);
				if (desktopId == -1)
					continue;
				bool ok = Connection.RunStatement("DELETE FROM " + tableName + " WHERE Id=?", desktopId);
				results.AddResult(ok, ppcId, type + "ID:" + ppcId + " DesktopID:" + desktopId, type, "Delete", "Upload");
				Connection.RunStatement("DELETE FROM " + mapTable + " WHERE Desktop=?", desktopId);
			}
		}

		private void LoadPPC(XmlNode divelog)
		{
			maxPPC = int.Parse(divelog["max_" + recordElement + "id"].InnerText);
			foreach (XmlNode node in divelog[listElement].ChildNodes)
			{
				SyncRecord record = new SyncRecord();
				record.Id = int.Parse(node["id"].InnerText);
				if (parentColumn != null)
					record.ParentId = int.Parse(node[XmlName(parentColumn)].InnerText);
				record.Values = new string[columns.Length];
				for (int i = 0; i < columns.Length; i++)
					record.Values[i] = node[XmlName(columns[i])].InnerText;
				record.LastUpdated = DateTime.Parse(node["lastupdated"].InnerText);
				if (GetDesktopId(record.Id) != -1)
					ppcUpdated.Add(record);
				else
					ppcNew.Add(record);
			}
		}

		private void LoadDesktop(DateTime lastSynced)
		{
			OleDbConnection conn = new OleDbConnection(Connection.logConnection);
			try
			{
				conn.Open();
				OleDbCommand cmd = new OleDbCommand("SELECT MAX(Id) FROM " + tableName, conn);
				OleDbDataReader reader = cmd.ExecuteReader();
				reader.Read();
				maxDesktop = Connection.getInt(reader, 0);
				reader.Close();

				cmd = new OleDbCommand("SELECT Id, " + (parentColumn == null ? "Id" : parentColumn) + ", " + string.Join(", ", columns)
					+ ", LastUpdated FROM " + tableName + " WHERE LastUpdated > ?", conn);
				cmd.Parameters.AddWithValue("@lastSynced", Connection.DateString(lastSynced));
				reader = cmd.ExecuteReader();
				while (reader.Read())
				{
					SyncRecord record = new SyncRecord();
					record.Id = reader.GetInt32(0);
					record.ParentId = Connection.getInt(reader, 1);
					record.Values = new string[columns.Length];
					for (int i = 0; i < columns.Length; i++)
						record.Values[i] = Connection.getString(reader, i + 2);
					record.LastUpdated = Connection.getDate(reader, columns.Length + 2);
					if (GetPocketPCId(record.Id) != -1)
						desktopUpdated.Add(record);
					else
						desktopNew.Add(record);
				}
				reader.Close();
			}
			catch (Exception e)
			{
				Log.LogEntry("Exception:" + e.Message, GetType().Name, "LoadDesktop");
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// Stores the handheld's new and winning changed records and appends &lt;plural&gt; with
		/// &lt;new&gt; and &lt;update&gt; for the desktop's. parent is null for the root.
		/// </summary>
		protected void Export(SyncTable parent, XmlDocument doc, XmlNode root, SyncResults results)
		{
			bool ok;
			foreach (SyncRecord record in ppcNew)
			{
				int ppcId = record.Id;
				record.Id = ++maxDesktop;
				record.ParentId = DesktopParent(parent, record.ParentId);
				ok = SaveToDatabase(record, true);
				results.AddResult(ok, ppcId, "PPCID:" + ppcId + " DesktopID:" + record.Id, type, "Insert", "Download");
				AddSyncEntry(ppcId, record.Id);
			}

			XmlNode listNode = AddElement(doc, root, listElement, null);
			XmlNode newNode = AddElement(doc, listNode, "new", null);
			foreach (SyncRecord record in desktopNew)
			{
				int desktopId = record.Id;
				record.Id = ++maxPPC;
				record.ParentId = PocketPCParent(parent, record.ParentId);
				ok = SaveToXML(record, record.Id, doc, newNode);
				results.AddResult(ok, desktopId, "PPCID:" + record.Id + " DesktopID:" + desktopId, type, "Insert", "Upload");
				AddSyncEntry(record.Id, desktopId);
			}

			XmlNode updateNode = AddElement(doc, listNode, "update", null);
			foreach (SyncRecord record in ppcUpdated)
			{
				int ppcId = record.Id;
				int desktopId = GetDesktopId(ppcId);
				SyncRecord match = FindUpdatedDesktop(desktopId);
				if (match == null || record.LastUpdated > match.LastUpdated)
				{
					record.Id = desktopId;
					record.ParentId = DesktopParent(parent, record.ParentId);
					ok = SaveToDatabase(record, false);
					results.AddResult(ok, ppcId, "PPCID:" + ppcId + " DesktopID:" + desktopId, type, "Update", "Download");
				}
				else
				{
					match.ParentId = record.ParentId;
					ok = SaveToXML(match, ppcId, doc, updateNode);
					results.AddResult(ok, desktopId, "PPCID:" + ppcId + " DesktopID:" + desktopId, type, "Update", "Upload");
				}
				if (match != null)
					desktopUpdated.Remove(match);
			}
			foreach (SyncRecord record in desktopUpdated)
			{
				int ppcId = GetPocketPCId(record.Id);
				record.ParentId = PocketPCParent(parent, record.ParentId);
				ok = SaveToXML(record, ppcId, doc, updateNode);
				results.AddResult(ok, record.Id, "PPCID:" + ppcId + " DesktopID:" + record.Id, type, "Update", "Upload");
			}
		}

		private int DesktopParent(SyncTable parent, int ppcParentId)
		{
			return parent == null ? ppcParentId : parent.GetDesktopId(ppcParentId);
		}

		private int PocketPCParent(SyncTable parent, int desktopParentId)
		{
			return parent == null ? desktopParentId : parent.GetPocketPCId(desktopParentId);
		}

		private SyncRecord FindUpdatedDesktop(int desktopId)
		{
			foreach (SyncRecord record in desktopUpdated)
			{
				if (record.Id == desktopId)
					return record;
			}
			return null;
		}

		private bool SaveToDatabase(SyncRecord record, bool isNew)
		{
			ArrayList names = new ArrayList(columns);
			ArrayList values = new ArrayList(record.Values);
			if (parentColumn != null)
			{
				names.Insert(0, parentColumn);
				values.Insert(0, record.ParentId);
			}
			names.Add("LastUpdated");
			values.Add(Connection.DateString(record.LastUpdated));
			return Connection.SaveRecord(Connection.logConnection, tableName, "Id", record.Id, isNew, (string[])names.ToArray(typeof(string)), values.ToArray());
		}

		private bool SaveToXML(SyncRecord record, int ppcId, XmlDocument doc, XmlNode parentNode)
		{
			try
			{
				XmlNode node = AddElement(doc, parentNode, recordElement, null);
				AddElement(doc, node, "id", ppcId.ToString());
				if (parentColumn != null)
					AddElement(doc, node, XmlName(parentColumn), record.ParentId.ToString());
				for (int i = 0; i < columns.Length; i++)
					AddElement(doc, node, XmlName(columns[i]), record.Values[i]);
				AddElement(doc, node, "lastupdated", Connection.DateString(record.LastUpdated));
				return true;
			}
			catch (Exception e)
			{
				Log.LogEntry("Exception:" + e.Message, GetType().Name, "SaveToXML");
				return false;
			}
		}

		/// <summary>
		/// Pairs the ids in memory and in the map table.
		/// </summary>
		private void AddSyncEntry(int ppcId, int desktopId)
		{
			syncList.Add(new SynchronizeMap(ppcId, desktopId));
			Connection.RunStatement("INSERT INTO " + mapTable + " VALUES(?, ?, ?)", desktopId, ppcId, Connection.DateString(DateTime.Now));
		}

		/// <summary>
		/// The desktop id paired with a handheld id, -1 when there is none.
		/// </summary>
		public int GetDesktopId(int ppcId)
		{
			foreach (SynchronizeMap map in syncList)
			{
				if (map.PocketPC == ppcId)
					return map.Desktop;
			}
			return -1;
		}

		/// <summary>
		/// The handheld id paired with a desktop id, -1 when there is none.
		/// </summary>
		public int GetPocketPCId(int desktopId)
		{
			foreach (SynchronizeMap map in syncList)
			{
				if (map.Desktop == desktopId)
					return map.PocketPC;
			}
			return -1;
		}

		/// <summary>
		/// DiveNo gives dive_no, O2 gives o2.
		/// </summary>
		protected static string XmlName(string column)
		{
			StringBuilder name = new StringBuilder();
			for (int i = 0; i < column.Length; i++)
			{
				if (i > 0 && char.IsUpper(column[i]) && char.IsLower(column[i - 1]))
					name.Append('_');
				name.Append(char.ToLower(column[i]));
			}
			return name.ToString();
		}

		/// <summary>
		/// Appends an element, with text unless text is null.
		/// </summary>
		public static XmlNode AddElement(XmlDocument doc, XmlNode parent, string name, string text)
		{
			XmlNode node = doc.CreateNode(XmlNodeType.Element, name, null);
			if (text != null)
				node.InnerText = text;
			parent.AppendChild(node);
			return node;
		}
	}
}
