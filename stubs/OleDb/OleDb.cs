// Stand-in for System.Data.OleDb with the Access (Jet) engine, which Mono does not implement.
// It hands the work to SQLite through Mono.Data.Sqlite: Data Source names the SQLite file,
// Jet's #date# literals become quoted text, ? parameters bind by position, and the typed
// getters convert what SQLite stores.
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public class OleDbConnection
	{
		internal SqliteConnection inner;

		public OleDbConnection(string connectionString)
		{
			Match m = Regex.Match(connectionString ?? "", @"Data Source=([^;]*)", RegexOptions.IgnoreCase);
			inner = new SqliteConnection("Data Source=" + m.Groups[1].Value.Trim().Replace('\\', '/'));
		}

		public void Open() { inner.Open(); }
		public void Close() { inner.Close(); }
	}

	public class OleDbParameterCollection
	{
		internal ArrayList values = new ArrayList();

		public void AddWithValue(string name, object value) { values.Add(value); }
		public void Clear() { values.Clear(); }
	}

	public class OleDbCommand
	{
		public string CommandText;
		public OleDbConnection Connection;
		public OleDbParameterCollection Parameters = new OleDbParameterCollection();

		public OleDbCommand() { }
		public OleDbCommand(string commandText, OleDbConnection connection)
		{
			CommandText = commandText;
			Connection = connection;
		}

		/// <summary>
		/// Turns Jet SQL into SQLite SQL: #date# literals become quoted text and each ? outside a
		/// string becomes a numbered parameter, bound in the order the values were added.
		/// </summary>
		internal SqliteCommand Build()
		{
			StringBuilder sql = new StringBuilder();
			int n = 0;
			bool quoted = false;
			string text = CommandText;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c == '\'')
					quoted = !quoted;
				if (!quoted && c == '?')
				{
					sql.Append("@p" + n++);
					continue;
				}
				if (!quoted && c == '#')
				{
					int end = text.IndexOf('#', i + 1);
					if (end > i)
					{
						sql.Append("'" + text.Substring(i + 1, end - i - 1) + "'");
						i = end;
						continue;
					}
				}
				sql.Append(c);
			}
			SqliteCommand cmd = new SqliteCommand(sql.ToString(), Connection.inner);
			for (int i = 0; i < Parameters.values.Count; i++)
			{
				object value = Parameters.values[i];
				if (value is DateTime)
					value = ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
				else if (value is bool)
					value = (bool)value ? 1 : 0;
				cmd.Parameters.Add(new SqliteParameter("@p" + i, value ?? DBNull.Value));
			}
			return cmd;
		}

		public int ExecuteNonQuery()
		{
			using (SqliteCommand cmd = Build())
				return cmd.ExecuteNonQuery();
		}

		public OleDbDataReader ExecuteReader()
		{
			return new OleDbDataReader(Build().ExecuteReader());
		}
	}

	public class OleDbDataReader
	{
		private SqliteDataReader inner;

		internal OleDbDataReader(SqliteDataReader reader) { inner = reader; }

		public bool Read() { return inner.Read(); }
		public void Close() { inner.Close(); }
		public bool IsDBNull(int i) { return inner.IsDBNull(i); }

		public int GetInt32(int i) { return Convert.ToInt32(inner.GetValue(i), CultureInfo.InvariantCulture); }
		public float GetFloat(int i) { return Convert.ToSingle(inner.GetValue(i), CultureInfo.InvariantCulture); }
		public bool GetBoolean(int i) { return Convert.ToInt64(inner.GetValue(i), CultureInfo.InvariantCulture) != 0; }

		public string GetString(int i)
		{
			object value = inner.GetValue(i);
			if (value is DBNull)
				throw new InvalidCastException("Column " + inner.GetName(i) + " is NULL");
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		public DateTime GetDateTime(int i)
		{
			object value = inner.GetValue(i);
			if (value is DateTime)
				return (DateTime)value;
			return DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
		}
	}
}
