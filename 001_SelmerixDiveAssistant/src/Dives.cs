using System;
using System.Data.OleDb;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// The dives of one diver, backed by Dives_tab and limited by DiverId, in dive number order.
	/// </summary>
	public class Dives : LoadableObjectList
	{
		/// <summary>
		/// Shared by all instances, like DecoStops.maxId: LoadMaxId must run before getNextId.
		/// </summary>
		protected static int maxId = 0;

		public Dives(int diverId)
		{
			this.TableName = "Dives_tab";
			this.IdColumnName = "Id";
			this.OrderByColumnName = "DiveNo";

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
			OleDbConnection conn = new OleDbConnection(Connection.logConnection);
			try
			{
				conn.Open();
				OleDbCommand cmd = new OleDbCommand("SELECT Max(Id) FROM Dives_tab", conn);
				OleDbDataReader reader = cmd.ExecuteReader();
				reader.Read();
				maxId = Connection.getInt(reader, 0);
				reader.Close();
			}
			catch (Exception e)
			{
				Log.LogEntry(e.Message, "Dives", "LoadMaxId");
			}
			finally
			{
				conn.Close();
			}
		}

		protected override LoadableObject CreateNewObject(int anId)
		{
			return new Dive(anId);
		}

		public Dive getDive(int i)
		{
			EnsureLoaded();
			return (Dive)ListContents[i];
		}

		public int TotalDives
		{
			get { return Count; }
		}

		/// <summary>
		/// The highest dive number in the log, 0 when there is none.
		/// </summary>
		public int MaxDiveNo
		{
			get
			{
				int max = 0;
				for (int i = 0; i < Count; i++)
					max = Math.Max(max, getDive(i).DiveNo);
				return max;
			}
		}

		public int getNextDiveNo()
		{
			return MaxDiveNo + 1;
		}

		/// <summary>
		/// The bottom time of all dives in minutes; a blank or unreadable hours or minutes box
		/// counts as 0.
		/// </summary>
		public int totalDiveTime()
		{
			int total = 0;
			for (int i = 0; i < Count; i++)
			{
				Dive dive = getDive(i);
				total += Minutes(dive.TimeBottomHours) * 60 + Minutes(dive.TimeBottomMinutes);
			}
			return total;
		}

		private static int Minutes(string text)
		{
			int value;
			return int.TryParse(text, out value) ? value : 0;
		}
	}
}
