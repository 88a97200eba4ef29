using System;
using System.Data.OleDb;
using System.Xml;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// One dive table: a row of DiveTables_tab in the tables database, its columns, rows and
	/// entries in RDColumn_tab, RDRow_tab and RD_tab under the same tableId.
	/// A table file (*.tab) is XML:
	/// <code>
	/// &lt;divetable&gt;
	///   &lt;header&gt;&lt;name&gt;…&lt;/name&gt;&lt;unit&gt;metric|imperial&lt;/unit&gt;&lt;type&gt;…&lt;/type&gt;&lt;version&gt;…&lt;/version&gt;&lt;/header&gt;
	///   &lt;table&gt;
	///     &lt;columns&gt;&lt;column&gt;&lt;pos/&gt;&lt;value/&gt;&lt;/column&gt;…&lt;/columns&gt;
	///     &lt;rows&gt;&lt;row&gt;&lt;pos/&gt;&lt;value/&gt;&lt;/row&gt;…&lt;/rows&gt;
	///     &lt;entries&gt;&lt;entry&gt;&lt;row/&gt;&lt;column/&gt;&lt;depth/&gt;&lt;pressure_group/&gt;&lt;time/&gt;&lt;/entry&gt;…&lt;/entries&gt;
	///   &lt;/table&gt;
	/// &lt;/divetable&gt;
	/// </code>
	/// The unit is the diver's Unit, which the dive log entry matches with the table's name.
	/// </summary>
	public class DiveTable : LoadableObject
	{
		public static readonly string[] Columns = { "Name", "Unit", "Type", "Version" };
		private string m_Name = "";
		private string m_Unit = "";
		private string m_Type = "";
		private string m_Version = "";
		/// <summary>
		/// The columns, rows and entries read by Import, stored by the next Save.
		/// </summary>
		private RepetitiveDiveTable m_Imported;

		public DiveTable(int id) : base(id)
		{
		}

		public string Name { get { EnsureLoaded(); return m_Name; } set { EnsureLoaded(); m_Name = value; isDirty = true; } }
		/// <summary>"metric" or "imperial".</summary>
		public string Unit { get { EnsureLoaded(); return m_Unit; } set { EnsureLoaded(); m_Unit = value; isDirty = true; } }
		public string Type { get { EnsureLoaded(); return m_Type; } set { EnsureLoaded(); m_Type = value; isDirty = true; } }
		public string Version { get { EnsureLoaded(); return m_Version; } set { EnsureLoaded(); m_Version = value; isDirty = true; } }

		/// <summary>
		/// Reads a table file into this table; nothing is stored before Save. A file that is not
		/// XML or lacks a part throws out to the caller.
		/// </summary>
		public void Import(string fileName)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(fileName);
			XmlNode header = doc.DocumentElement.SelectSingleNode("header");
			Name = header.SelectSingleNode("name").InnerText;
			Unit = header.SelectSingleNode("unit").InnerText;
			Type = header.SelectSingleNode("type").InnerText;
			Version = header.SelectSingleNode("version").InnerText;
			m_Imported = new RepetitiveDiveTable();
			m_Imported.importRepetitiveDiveTable(doc.DocumentElement.SelectSingleNode("table"));
		}

		protected override void doLoad()
		{
			Connection.LoadRecord(this, Connection.tableConnection, "DiveTables_tab", "tableId", ID, Columns);
		}

		protected override void doSave()
		{
			Connection.SaveRecord(this, Connection.tableConnection, "DiveTables_tab", "tableId", ID, isNewObject, Columns);
			if (m_Imported != null)
			{
				m_Imported.saveTable(ID);
				m_Imported.Cleanup();
				m_Imported = null;
			}
		}
	}

	/// <summary>
	/// All dive tables (formMain.Tables), backed by DiveTables_tab in the tables database, in
	/// name order.
	/// </summary>
	public class DiveTables : LoadableObjectList
	{
		/// <summary>
		/// Shared by all instances, like DecoStops.maxId: LoadMaxId must run before getNextId.
		/// </summary>
		protected static int maxId = 0;

		public DiveTables()
		{
			this.TableName = "DiveTables_tab";
			this.IdColumnName = "tableId";
			this.OrderByColumnName = "Name";
			this.ConnectionString = Connection.tableConnection;
			Construct(0);
		}

		public static int getNextId()
		{
			maxId++;
			return maxId;
		}

		public static void LoadMaxId()
		{
			ReadMaxId(Connection.tableConnection, "DiveTables_tab", "tableId", ref maxId);
		}

		protected override LoadableObject CreateNewObject(int anId)
		{
			return new DiveTable(anId);
		}

		public DiveTable getTable(int i)
		{
			EnsureLoaded();
			return (DiveTable)ListContents[i];
		}

		/// <summary>
		/// Removes the table from the list and its row, columns, rows and entries from the
		/// tables database.
		/// </summary>
		public void DeleteTable(int id)
		{
			for (int i = 0; i < Count; i++)
			{
				if (getTable(i).ID == id)
				{
					Remove(getTable(i));
					break;
				}
			}

			OleDbConnection conn = new OleDbConnection(Connection.tableConnection);
			try
			{
				conn.Open();
				foreach (string table in new string[] { "DiveTables_tab", "RDColumn_tab", "RDRow_tab", "RD_tab" })
				{
					OleDbCommand cmd = new OleDbCommand("DELETE FROM " + table + " WHERE tableId=?", conn);
					cmd.Parameters.AddWithValue("@tableId", id);
					cmd.ExecuteNonQuery();
				}
			}
			catch (Exception e)
			{
				Log.LogEntry(e.Message, "DiveTables", "DeleteTable");
			}
			finally
			{
				conn.Close();
			}
		}
	}
}
