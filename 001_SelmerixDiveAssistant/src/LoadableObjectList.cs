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
				statement += " WHERE " + RestrictionColumnName + "=" + RestrictionValue;
			statement += " ORDER BY " + (OrderByColumnName ?? IdColumnName);

			OleDbConnection conn = new OleDbConnection(ConnectionString ?? Connection.logConnection);
			try
			{
				conn.Open();
				OleDbCommand cmd = new OleDbCommand(statement, conn);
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
	}
}
