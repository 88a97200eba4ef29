using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Data.OleDb;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// The two databases in the data folder: the dive log and the dive tables. Also the reader
	/// helpers that turn NULL into 0, "" or DateTime.MinValue.
	/// </summary>
	public class Connection
	{
		public static string logConnection
		{
			get { return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + formMain.DataDirectory + "\\DiveLog.db"; }
		}

		public static string tableConnection
		{
			get { return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + formMain.DataDirectory + "\\DiveTables.db"; }
		}

		/// <summary>
		/// The text of a date as the databases store it and as #...# literals compare it.
		/// </summary>
		public static string DateString(DateTime date)
		{
			return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		public static int getInt(OleDbDataReader reader, int column)
		{
			if (reader.IsDBNull(column))
				return 0;
			return reader.GetInt32(column);
		}

		public static string getString(OleDbDataReader reader, int column)
		{
			if (reader.IsDBNull(column))
				return "";
			return reader.GetString(column);
		}

		public static DateTime getDate(OleDbDataReader reader, int column)
		{
			if (reader.IsDBNull(column))
				return DateTime.MinValue;
			return reader.GetDateTime(column);
		}

		/// <summary>
		/// Runs one statement on its own connection to the log database, the values bound to its
		/// ? parameters in order; false (and logged) on error.
		/// </summary>
		public static bool RunStatement(string statement, params object[] values)
		{
			return Execute(logConnection, statement, values);
		}

		/// <summary>
		/// Reads the row of table whose idColumn is id into the record's m_&lt;column&gt; fields.
		/// </summary>
		public static void LoadRecord(object record, string connection, string table, string idColumn, int id, string[] columns)
		{
			OleDbConnection conn = new OleDbConnection(connection);
			try
			{
				conn.Open();
				OleDbCommand cmd = new OleDbCommand("SELECT " + string.Join(", ", columns) + " FROM " + table + " WHERE " + idColumn + "=?", conn);
				cmd.Parameters.AddWithValue("@id", id);
				OleDbDataReader reader = cmd.ExecuteReader();
				if (reader.Read())
				{
					for (int i = 0; i < columns.Length; i++)
					{
						FieldInfo field = Field(record, columns[i]);
						if (reader.IsDBNull(i))
							continue;
						if (field.FieldType == typeof(string))
							field.SetValue(record, reader.GetString(i));
						else if (field.FieldType == typeof(bool))
							field.SetValue(record, reader.GetBoolean(i));
						else if (field.FieldType == typeof(int))
							field.SetValue(record, reader.GetInt32(i));
						else if (field.FieldType == typeof(float))
							field.SetValue(record, reader.GetFloat(i));
						else if (field.FieldType == typeof(DateTime))
							field.SetValue(record, reader.GetDateTime(i));
					}
				}
				reader.Close();
			}
			catch (Exception e)
			{
				Log.LogEntry(e.Message, record.GetType().Name, "doLoad");
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// INSERTs the record's m_&lt;column&gt; fields as a new row when isNew, else UPDATEs its row;
		/// false (and logged) on error.
		/// </summary>
		public static bool SaveRecord(object record, string connection, string table, string idColumn, int id, bool isNew, string[] columns)
		{
			object[] values = new object[columns.Length];
			for (int i = 0; i < columns.Length; i++)
				values[i] = Field(record, columns[i]).GetValue(record) ?? "";
			return SaveRecord(connection, table, idColumn, id, isNew, columns, values);
		}

		/// <summary>
		/// INSERTs a row with this id, each column taking its value, when isNew, else UPDATEs the
		/// row; false (and logged) on error.
		/// </summary>
		public static bool SaveRecord(string connection, string table, string idColumn, int id, bool isNew, string[] columns, object[] values)
		{
			StringBuilder sql = new StringBuilder();
			object[] all = new object[values.Length + 1];
			if (isNew)
			{
				sql.Append("INSERT INTO " + table + " (" + idColumn + ", " + string.Join(", ", columns) + ") VALUES (?");
				for (int i = 0; i < columns.Length; i++)
					sql.Append(", ?");
				sql.Append(")");
				all[0] = id;
				values.CopyTo(all, 1);
			}
			else
			{
				sql.Append("UPDATE " + table + " SET ");
				for (int i = 0; i < columns.Length; i++)
					sql.Append((i > 0 ? ", " : "") + columns[i] + "=?");
				sql.Append(" WHERE " + idColumn + "=?");
				values.CopyTo(all, 0);
				all[values.Length] = id;
			}
			return Execute(connection, sql.ToString(), all);
		}

		private static bool Execute(string connection, string statement, object[] values)
		{
			OleDbConnection conn = new OleDbConnection(connection);
			try
			{
				conn.Open();
				OleDbCommand cmd = new OleDbCommand(statement, conn);
				foreach (object value in values)
					cmd.Parameters.AddWithValue("@p", value);
				cmd.ExecuteNonQuery();
				return true;
			}
			catch (Exception e)
			{
				Log.LogEntry(e.Message + " (" + statement + ")", "Connection", "RunStatement");
				return false;
			}
			finally
			{
				conn.Close();
			}
		}

		private static FieldInfo Field(object record, string column)
		{
			return record.GetType().GetField("m_" + column, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
		}
	}
}
