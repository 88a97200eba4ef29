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
		/// Runs one statement on its own connection to the log database; errors are logged.
		/// </summary>
		public static void RunStatement(string statement)
		{
			OleDbConnection conn = new OleDbConnection(logConnection);
			try
			{
				conn.Open();
				OleDbCommand cmd = new OleDbCommand(statement, conn);
				cmd.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				Log.LogEntry(e.Message + " (" + statement + ")", "Connection", "RunStatement");
			}
			finally
			{
				conn.Close();
			}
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
		/// INSERTs the record's m_&lt;column&gt; fields as a new row when isNew, else UPDATEs its row.
		/// </summary>
		public static void SaveRecord(object record, string connection, string table, string idColumn, int id, bool isNew, string[] columns)
		{
			StringBuilder sql = new StringBuilder();
			if (isNew)
			{
				sql.Append("INSERT INTO " + table + " (" + idColumn + ", " + string.Join(", ", columns) + ") VALUES (?");
				for (int i = 0; i < columns.Length; i++)
					sql.Append(", ?");
				sql.Append(")");
			}
			else
			{
				sql.Append("UPDATE " + table + " SET ");
				for (int i = 0; i < columns.Length; i++)
					sql.Append((i > 0 ? ", " : "") + columns[i] + "=?");
				sql.Append(" WHERE " + idColumn + "=?");
			}

			OleDbConnection conn = new OleDbConnection(connection);
			try
			{
				conn.Open();
				OleDbCommand cmd = new OleDbCommand(sql.ToString(), conn);
				if (isNew)
					cmd.Parameters.AddWithValue("@id", id);
				foreach (string column in columns)
					cmd.Parameters.AddWithValue("@" + column, Field(record, column).GetValue(record) ?? "");
				if (!isNew)
					cmd.Parameters.AddWithValue("@id", id);
				cmd.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				Log.LogEntry(e.Message, record.GetType().Name, "doSave");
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
