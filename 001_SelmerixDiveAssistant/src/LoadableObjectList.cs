using System;
using System.Collections;
using System.Data.OleDb;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// A list of LoadableObjects backed by TableName: loading selects the ids of the rows (those
	/// whose RestrictionColumnName is RestrictionValue when restricted), ordered by
	/// OrderByColumnName, and makes one CreateNewObject(id) per row; each object loads its own row
	/// when first read. The list's ID is the restriction value.
	/// </summary>
	public class LoadableObjectList : LoadableObject
	{
		protected string TableName;
		protected string IdColumnName = "Id";
		protected string OrderByColumnName;
		protected string RestrictionColumnName;
		protected bool restricted = false;
		protected int RestrictionValue;
		/// <summary>
		/// The connection string of the table's database; null means the log database.
		/// </summary>
		protected string ConnectionString;
		protected ArrayList ListContents = new ArrayList();

		public LoadableObjectList()
		{
		}

		public LoadableObjectList(int anID) : base(anID)
		{
		}

		protected virtual LoadableObject CreateNewObject(int anId)
		{
			return new LoadableObject(anId);
		}

		public int Count
		{
			get
			{
				EnsureLoaded();
				return ListContents.Count;
			}
		}

		public void Add(LoadableObject anObject)
		{
			EnsureLoaded();
			ListContents.Add(anObject);
		}

		public void Remove(LoadableObject anObject)
		{
			EnsureLoaded();
			ListContents.Remove(anObject);
		}

		protected override void IdChanged()
		{
			RestrictionValue = ID;
		}

		protected override void doLoad()
		{
			ListContents.Clear();
			if (TableName == null)
				return;

			string statement = "SELECT " + IdColumnName + " FROM " + TableName;
			if (restricted)
				statement += " WHERE " + RestrictionColumnName + "=?";
			statement += " ORDER BY " + (OrderByColumnName ?? IdColumnName);

			OleDbConnection conn = new OleDbConnection(ConnectionString ?? Connection.logConnection);
			try
			{
				conn.Open();
				OleDbCommand cmd = new OleDbCommand(statement, conn);
				if (restricted)
					cmd.Parameters.AddWithValue("@restriction", RestrictionValue);
				OleDbDataReader reader = cmd.ExecuteReader();
				ArrayList ids = new ArrayList();
				while (reader.Read())
					ids.Add(reader.GetInt32(0));
				reader.Close();
				foreach (int id in ids)
					ListContents.Add(CreateNewObject(id));
			}
			catch (Exception e)
			{
				Log.LogEntry(e.Message, GetType().Name, "doLoad");
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// Saves every object of the list that has been read, so new and changed ones are written.
		/// </summary>
		public void SaveContents()
		{
			if (Loaded)
				foreach (LoadableObject anObject in ListContents)
					anObject.Save();
		}

		/// <summary>
		/// Removes the object from the list and its row from the table. When syncTable pairs the
		/// row with a handheld record, the pairing is dropped and a delete of deleteType is queued
		/// in Delete_tab for the handheld id, as DecoStops.DeleteDecoStop does.
		/// </summary>
		protected void DeleteObject(LoadableObject anObject, string syncTable, string deleteType)
		{
			Remove(anObject);
			OleDbConnection conn = new OleDbConnection(Connection.logConnection);
			try
			{
				conn.Open();
				OleDbCommand cmd = new OleDbCommand("DELETE FROM " + TableName + " WHERE " + IdColumnName + "=?", conn);
				cmd.Parameters.AddWithValue("@id", anObject.ID);
				cmd.ExecuteNonQuery();
				cmd = new OleDbCommand("SELECT PocketPC FROM " + syncTable + " WHERE Desktop=?", conn);
				cmd.Parameters.AddWithValue("@id", anObject.ID);
				OleDbDataReader reader = cmd.ExecuteReader();
				bool paired = reader.Read();
				int ppcId = paired ? reader.GetInt32(0) : 0;
				reader.Close();
				if (!paired)
					return;
				cmd = new OleDbCommand("DELETE FROM " + syncTable + " WHERE Desktop=?", conn);
				cmd.Parameters.AddWithValue("@id", anObject.ID);
				cmd.ExecuteNonQuery();
				cmd = new OleDbCommand("INSERT INTO Delete_tab VALUES(?, ?)", conn);
				cmd.Parameters.AddWithValue("@type", deleteType);
				cmd.Parameters.AddWithValue("@id", ppcId);
				cmd.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				Log.LogEntry(e.Message, GetType().Name, "DeleteObject");
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// Sets maxId to the largest id of table in the connection's database, or 0 when the table
		/// is empty; on error maxId is left unchanged. The LoadMaxId of the collections.
		/// </summary>
		internal static void ReadMaxId(string connection, string table, string idColumn, ref int maxId)
		{
			OleDbConnection conn = new OleDbConnection(connection);
			try
			{
				conn.Open();
				OleDbCommand cmd = new OleDbCommand("SELECT Max(" + idColumn + ") FROM " + table, conn);
				OleDbDataReader reader = cmd.ExecuteReader();
				reader.Read();
				maxId = Connection.getInt(reader, 0);
				reader.Close();
			}
			catch (Exception e)
			{
				Log.LogEntry(e.Message, table, "LoadMaxId");
			}
			finally
			{
				conn.Close();
			}
		}
	}
}
