using System;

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
			ReadMaxId(Connection.logConnection, "Dives_tab", "Id", ref maxId);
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

		/// <summary>
		/// The dive with the highest number below the given dive's, or null. The dive need not be
		/// in the list (a new one is added only when saved).
		/// </summary>
		public Dive PreviousDive(Dive dive)
		{
			Dive previous = null;
			for (int i = 0; i < Count; i++)
			{
				Dive d = getDive(i);
				if (d.ID != dive.ID && d.DiveNo < dive.DiveNo && (previous == null || d.DiveNo > previous.DiveNo))
					previous = d;
			}
			return previous;
		}

		/// <summary>
		/// The time from the end of the previous dive (its date at its time out) to the start of
		/// the dive (its date at its time in); blank times count as 0, and a dive that starts
		/// before the previous one ended gives 0.
		/// </summary>
		public SurfaceInterval CalcSI(Dive previous, Dive dive)
		{
			TimeSpan gap = dive.DiveDate.Date.AddHours(Minutes(dive.TimeInHours)).AddMinutes(Minutes(dive.TimeInMinutes))
				- previous.DiveDate.Date.AddHours(Minutes(previous.TimeOutHours)).AddMinutes(Minutes(previous.TimeOutMinutes));
			SurfaceInterval si = new SurfaceInterval();
			if (gap > TimeSpan.Zero)
			{
				si.Days = gap.Days;
				si.Hours = gap.Hours;
				si.Minutes = gap.Minutes;
			}
			return si;
		}

		/// <summary>
		/// Removes the dive from the list and the log with its deco stops, tanks, GPS points, kit
		/// links and photos. The dive and each child that was paired with a handheld record have
		/// their delete queued for the handheld, as DecoStops.DeleteDecoStop does for a stop.
		/// </summary>
		public void DeleteDive(int id)
		{
			for (int i = 0; i < Count; i++)
			{
				Dive dive = getDive(i);
				if (dive.ID != id)
					continue;

				while (dive.decostops.Count > 0)
					dive.decostops.DeleteDecoStop(dive.decostops.getDecoStop(0).ID);
				while (dive.tanks.Count > 0)
					dive.tanks.DeleteTank(dive.tanks.getTank(0));
				while (dive.gps.Count > 0)
					dive.gps.DeleteCoordinate(dive.gps.getCoordinate(0));
				dive.Kit.DeleteDiveKits(id);

				Connection.RunStatement("DELETE FROM Photos_tab WHERE DiveId=?", id);
				DeleteObject(dive, "SynchronizeDives_tab", "Dive");
				return;
			}
		}

		private static int Minutes(string text)
		{
			int value;
			return int.TryParse(text, out value) ? value : 0;
		}
	}
}
