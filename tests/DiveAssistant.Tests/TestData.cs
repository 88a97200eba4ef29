using System;
using System.IO;
using Mono.Data.Sqlite;
using Selmerix.DiveAssistant;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DiveAssistant.Tests
{
	/// <summary>
	/// A fresh data folder with both databases made from the program's schema files, set as
	/// formMain.DataDirectory.
	/// </summary>
	public static class TestData
	{
		public static string RepoRoot
		{
			get
			{
				string dir = AppDomain.CurrentDomain.BaseDirectory;
				while (!File.Exists(Path.Combine(dir, "DiveAssistant.slnx")))
					dir = Path.GetDirectoryName(dir.TrimEnd('/'));
				return dir;
			}
		}

		public static string NewDataFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "da-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(dir, "sync"));
			string schema = Path.Combine(RepoRoot, "001_SelmerixDiveAssistant", "schema");
			Exec(Path.Combine(dir, "DiveLog.db"), File.ReadAllText(Path.Combine(schema, "DiveLog.sql")));
			Exec(Path.Combine(dir, "DiveTables.db"), File.ReadAllText(Path.Combine(schema, "DiveTables.sql")));
			formMain.DataDirectory = dir;
			return dir;
		}

		/// <summary>Runs SQL on the log database of the current data folder.</summary>
		public static void Log(string sql)
		{
			Exec(Path.Combine(formMain.DataDirectory, "DiveLog.db"), sql);
		}

		/// <summary>Runs SQL on the dive tables database of the current data folder.</summary>
		public static void Tables(string sql)
		{
			Exec(Path.Combine(formMain.DataDirectory, "DiveTables.db"), sql);
		}

		public static object Scalar(string sql)
		{
			using (SqliteConnection conn = new SqliteConnection("Data Source=" + Path.Combine(formMain.DataDirectory, "DiveLog.db")))
			{
				conn.Open();
				using (SqliteCommand cmd = new SqliteCommand(sql, conn))
					return cmd.ExecuteScalar();
			}
		}

		private static void Exec(string file, string sql)
		{
			using (SqliteConnection conn = new SqliteConnection("Data Source=" + file))
			{
				conn.Open();
				using (SqliteCommand cmd = new SqliteCommand(sql, conn))
					cmd.ExecuteNonQuery();
			}
		}
	}
}
