using System;
using System.Collections;
using System.Data.OleDb;
using System.Globalization;
using System.Reflection;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// One dive of the log: a row of Dives_tab, loaded by its ID when first read. The setters
	/// mark the dive dirty, so Save writes an edit.
	/// </summary>
	public class Dive : LoadableObject
	{
		/// <summary>
		/// The columns of Dives_tab after Id, each stored in the m_ field of the same name.
		/// </summary>
		public static readonly string[] Columns = { "DiverId", "DiveNo", "DiveDate", "Location", "Site", "SurfaceIntervalHours", "SurfaceIntervalMinutes", "PressureGroupIn", "PressureGroupOut", "Depth", "SafetyStop", "TimeBottomHours", "TimeBottomMinutes", "TimeInHours", "TimeInMinutes", "TimeOutHours", "TimeOutMinutes", "ExposureSwimSuit", "ExposureShorty", "ExposureWetsuit", "ExposureSemiDrysuit", "ExposureDrysuit", "ExposureGloves", "ExposureBoots", "ExposureHood", "ConditionsFresh", "ConditionsSalt", "ConditionsShore", "ConditionsBoat", "ConditionsWaves", "ConditionsCurrent", "ConditionsSurf", "ConditionsSurge", "PressureStart", "PressureEnd", "TankSize", "TemperatureAir", "TemperatureSurface", "TemperatureBottom", "Visibility", "Weight", "Operator", "OperatorRating", "DiveBuddy", "VerifierBuddy", "VerifierDiveMaster", "VerifierInstructor", "Comment", "DiveRating", "RNT", "ABT", "TBT", "DiveType", "Unit", "DiveProfile", "Weather", "Signature", "Locked", "LastUpdated" };

		private int m_DiverId;
		private int m_DiveNo;
		private DateTime m_DiveDate = DateTime.Now;
		private string m_Location = "";
		private string m_Site = "";
		private string m_SurfaceIntervalHours = "";
		private string m_SurfaceIntervalMinutes = "";
		private string m_PressureGroupIn = "";
		private string m_PressureGroupOut = "";
		private string m_Depth = "";
		private bool m_SafetyStop;
		private string m_TimeBottomHours = "";
		private string m_TimeBottomMinutes = "";
		private string m_TimeInHours = "";
		private string m_TimeInMinutes = "";
		private string m_TimeOutHours = "";
		private string m_TimeOutMinutes = "";
		private bool m_ExposureSwimSuit;
		private bool m_ExposureShorty;
		private bool m_ExposureWetsuit;
		private bool m_ExposureSemiDrysuit;
		private bool m_ExposureDrysuit;
		private bool m_ExposureGloves;
		private bool m_ExposureBoots;
		private bool m_ExposureHood;
		private bool m_ConditionsFresh;
		private bool m_ConditionsSalt;
		private bool m_ConditionsShore;
		private bool m_ConditionsBoat;
		private bool m_ConditionsWaves;
		private bool m_ConditionsCurrent;
		private bool m_ConditionsSurf;
		private bool m_ConditionsSurge;
		private string m_PressureStart = "";
		private string m_PressureEnd = "";
		private string m_TankSize = "";
		private string m_TemperatureAir = "";
		private string m_TemperatureSurface = "";
		private string m_TemperatureBottom = "";
		private string m_Visibility = "";
		private string m_Weight = "";
		private string m_Operator = "";
		private string m_OperatorRating = "";
		private string m_DiveBuddy = "";
		private bool m_VerifierBuddy;
		private bool m_VerifierDiveMaster;
		private bool m_VerifierInstructor;
		private string m_Comment = "";
		private string m_DiveRating = "";
		private string m_RNT = "";
		private string m_ABT = "";
		private string m_TBT = "";
		private string m_DiveType = "";
		private string m_Unit = "";
		private string m_DiveProfile = "";
		private string m_Weather = "";
		private string m_Signature = "";
		private bool m_Locked;
		private DateTime m_LastUpdated = DateTime.Now;
		private DecoStops m_decostops;
		private Tanks m_tanks;
		private Photos m_photos;
		private KitsDive m_Kit;
		private GPS m_gps;

		public Dive()
		{
		}

		public Dive(int id) : base(id)
		{
		}

		public int DiverId
		{
			get { EnsureLoaded(); return m_DiverId; }
			set { EnsureLoaded(); m_DiverId = value; isDirty = true; }
		}

		public int DiveNo
		{
			get { EnsureLoaded(); return m_DiveNo; }
			set { EnsureLoaded(); m_DiveNo = value; isDirty = true; }
		}

		public DateTime DiveDate
		{
			get { EnsureLoaded(); return m_DiveDate; }
			set { EnsureLoaded(); m_DiveDate = value; isDirty = true; }
		}

		public string Location
		{
			get { EnsureLoaded(); return m_Location; }
			set { EnsureLoaded(); m_Location = value; isDirty = true; }
		}

		public string Site
		{
			get { EnsureLoaded(); return m_Site; }
			set { EnsureLoaded(); m_Site = value; isDirty = true; }
		}

		public string SurfaceIntervalHours
		{
			get { EnsureLoaded(); return m_SurfaceIntervalHours; }
			set { EnsureLoaded(); m_SurfaceIntervalHours = value; isDirty = true; }
		}

		public string SurfaceIntervalMinutes
		{
			get { EnsureLoaded(); return m_SurfaceIntervalMinutes; }
			set { EnsureLoaded(); m_SurfaceIntervalMinutes = value; isDirty = true; }
		}

		public string PressureGroupIn
		{
			get { EnsureLoaded(); return m_PressureGroupIn; }
			set { EnsureLoaded(); m_PressureGroupIn = value; isDirty = true; }
		}

		public string PressureGroupOut
		{
			get { EnsureLoaded(); return m_PressureGroupOut; }
			set { EnsureLoaded(); m_PressureGroupOut = value; isDirty = true; }
		}

		public string Depth
		{
			get { EnsureLoaded(); return m_Depth; }
			set { EnsureLoaded(); m_Depth = value; isDirty = true; }
		}

		public bool SafetyStop
		{
			get { EnsureLoaded(); return m_SafetyStop; }
			set { EnsureLoaded(); m_SafetyStop = value; isDirty = true; }
		}

		public string TimeBottomHours
		{
			get { EnsureLoaded(); return m_TimeBottomHours; }
			set { EnsureLoaded(); m_TimeBottomHours = value; isDirty = true; }
		}

		public string TimeBottomMinutes
		{
			get { EnsureLoaded(); return m_TimeBottomMinutes; }
			set { EnsureLoaded(); m_TimeBottomMinutes = value; isDirty = true; }
		}

		public string TimeInHours
		{
			get { EnsureLoaded(); return m_TimeInHours; }
			set { EnsureLoaded(); m_TimeInHours = value; isDirty = true; }
		}

		public string TimeInMinutes
		{
			get { EnsureLoaded(); return m_TimeInMinutes; }
			set { EnsureLoaded(); m_TimeInMinutes = value; isDirty = true; }
		}

		public string TimeOutHours
		{
			get { EnsureLoaded(); return m_TimeOutHours; }
			set { EnsureLoaded(); m_TimeOutHours = value; isDirty = true; }
		}

		public string TimeOutMinutes
		{
			get { EnsureLoaded(); return m_TimeOutMinutes; }
			set { EnsureLoaded(); m_TimeOutMinutes = value; isDirty = true; }
		}

		public bool ExposureSwimSuit
		{
			get { EnsureLoaded(); return m_ExposureSwimSuit; }
			set { EnsureLoaded(); m_ExposureSwimSuit = value; isDirty = true; }
		}

		public bool ExposureShorty
		{
			get { EnsureLoaded(); return m_ExposureShorty; }
			set { EnsureLoaded(); m_ExposureShorty = value; isDirty = true; }
		}

		public bool ExposureWetsuit
		{
			get { EnsureLoaded(); return m_ExposureWetsuit; }
			set { EnsureLoaded(); m_ExposureWetsuit = value; isDirty = true; }
		}

		public bool ExposureSemiDrysuit
		{
			get { EnsureLoaded(); return m_ExposureSemiDrysuit; }
			set { EnsureLoaded(); m_ExposureSemiDrysuit = value; isDirty = true; }
		}

		public bool ExposureDrysuit
		{
			get { EnsureLoaded(); return m_ExposureDrysuit; }
			set { EnsureLoaded(); m_ExposureDrysuit = value; isDirty = true; }
		}

		public bool ExposureGloves
		{
			get { EnsureLoaded(); return m_ExposureGloves; }
			set { EnsureLoaded(); m_ExposureGloves = value; isDirty = true; }
		}

		public bool ExposureBoots
		{
			get { EnsureLoaded(); return m_ExposureBoots; }
			set { EnsureLoaded(); m_ExposureBoots = value; isDirty = true; }
		}

		public bool ExposureHood
		{
			get { EnsureLoaded(); return m_ExposureHood; }
			set { EnsureLoaded(); m_ExposureHood = value; isDirty = true; }
		}

		public bool ConditionsFresh
		{
			get { EnsureLoaded(); return m_ConditionsFresh; }
			set { EnsureLoaded(); m_ConditionsFresh = value; isDirty = true; }
		}

		public bool ConditionsSalt
		{
			get { EnsureLoaded(); return m_ConditionsSalt; }
			set { EnsureLoaded(); m_ConditionsSalt = value; isDirty = true; }
		}

		public bool ConditionsShore
		{
			get { EnsureLoaded(); return m_ConditionsShore; }
			set { EnsureLoaded(); m_ConditionsShore = value; isDirty = true; }
		}

		public bool ConditionsBoat
		{
			get { EnsureLoaded(); return m_ConditionsBoat; }
			set { EnsureLoaded(); m_ConditionsBoat = value; isDirty = true; }
		}

		public bool ConditionsWaves
		{
			get { EnsureLoaded(); return m_ConditionsWaves; }
			set { EnsureLoaded(); m_ConditionsWaves = value; isDirty = true; }
		}

		public bool ConditionsCurrent
		{
			get { EnsureLoaded(); return m_ConditionsCurrent; }
			set { EnsureLoaded(); m_ConditionsCurrent = value; isDirty = true; }
		}

		public bool ConditionsSurf
		{
			get { EnsureLoaded(); return m_ConditionsSurf; }
			set { EnsureLoaded(); m_ConditionsSurf = value; isDirty = true; }
		}

		public bool ConditionsSurge
		{
			get { EnsureLoaded(); return m_ConditionsSurge; }
			set { EnsureLoaded(); m_ConditionsSurge = value; isDirty = true; }
		}

		public string PressureStart
		{
			get { EnsureLoaded(); return m_PressureStart; }
			set { EnsureLoaded(); m_PressureStart = value; isDirty = true; }
		}

		public string PressureEnd
		{
			get { EnsureLoaded(); return m_PressureEnd; }
			set { EnsureLoaded(); m_PressureEnd = value; isDirty = true; }
		}

		public string TankSize
		{
			get { EnsureLoaded(); return m_TankSize; }
			set { EnsureLoaded(); m_TankSize = value; isDirty = true; }
		}

		public string TemperatureAir
		{
			get { EnsureLoaded(); return m_TemperatureAir; }
			set { EnsureLoaded(); m_TemperatureAir = value; isDirty = true; }
		}

		public string TemperatureSurface
		{
			get { EnsureLoaded(); return m_TemperatureSurface; }
			set { EnsureLoaded(); m_TemperatureSurface = value; isDirty = true; }
		}

		public string TemperatureBottom
		{
			get { EnsureLoaded(); return m_TemperatureBottom; }
			set { EnsureLoaded(); m_TemperatureBottom = value; isDirty = true; }
		}

		public string Visibility
		{
			get { EnsureLoaded(); return m_Visibility; }
			set { EnsureLoaded(); m_Visibility = value; isDirty = true; }
		}

		public string Weight
		{
			get { EnsureLoaded(); return m_Weight; }
			set { EnsureLoaded(); m_Weight = value; isDirty = true; }
		}

		public string Operator
		{
			get { EnsureLoaded(); return m_Operator; }
			set { EnsureLoaded(); m_Operator = value; isDirty = true; }
		}

		public string OperatorRating
		{
			get { EnsureLoaded(); return m_OperatorRating; }
			set { EnsureLoaded(); m_OperatorRating = value; isDirty = true; }
		}

		public string DiveBuddy
		{
			get { EnsureLoaded(); return m_DiveBuddy; }
			set { EnsureLoaded(); m_DiveBuddy = value; isDirty = true; }
		}

		public bool VerifierBuddy
		{
			get { EnsureLoaded(); return m_VerifierBuddy; }
			set { EnsureLoaded(); m_VerifierBuddy = value; isDirty = true; }
		}

		public bool VerifierDiveMaster
		{
			get { EnsureLoaded(); return m_VerifierDiveMaster; }
			set { EnsureLoaded(); m_VerifierDiveMaster = value; isDirty = true; }
		}

		public bool VerifierInstructor
		{
			get { EnsureLoaded(); return m_VerifierInstructor; }
			set { EnsureLoaded(); m_VerifierInstructor = value; isDirty = true; }
		}

		public string Comment
		{
			get { EnsureLoaded(); return m_Comment; }
			set { EnsureLoaded(); m_Comment = value; isDirty = true; }
		}

		public string DiveRating
		{
			get { EnsureLoaded(); return m_DiveRating; }
			set { EnsureLoaded(); m_DiveRating = value; isDirty = true; }
		}

		public string RNT
		{
			get { EnsureLoaded(); return m_RNT; }
			set { EnsureLoaded(); m_RNT = value; isDirty = true; }
		}

		public string ABT
		{
			get { EnsureLoaded(); return m_ABT; }
			set { EnsureLoaded(); m_ABT = value; isDirty = true; }
		}

		public string TBT
		{
			get { EnsureLoaded(); return m_TBT; }
			set { EnsureLoaded(); m_TBT = value; isDirty = true; }
		}

		public string DiveType
		{
			get { EnsureLoaded(); return m_DiveType; }
			set { EnsureLoaded(); m_DiveType = value; isDirty = true; }
		}

		public string Unit
		{
			get { EnsureLoaded(); return m_Unit; }
			set { EnsureLoaded(); m_Unit = value; isDirty = true; }
		}

		public string DiveProfile
		{
			get { EnsureLoaded(); return m_DiveProfile; }
			set { EnsureLoaded(); m_DiveProfile = value; isDirty = true; }
		}

		public string Weather
		{
			get { EnsureLoaded(); return m_Weather; }
			set { EnsureLoaded(); m_Weather = value; isDirty = true; }
		}

		public string Signature
		{
			get { EnsureLoaded(); return m_Signature; }
			set { EnsureLoaded(); m_Signature = value; isDirty = true; }
		}

		public bool Locked
		{
			get { EnsureLoaded(); return m_Locked; }
			set { EnsureLoaded(); m_Locked = value; isDirty = true; }
		}

		public DateTime LastUpdated
		{
			get { EnsureLoaded(); return m_LastUpdated; }
			set { EnsureLoaded(); m_LastUpdated = value; isDirty = true; }
		}

		/// <summary>
		/// The dive's deco stops, keyed by the dive's ID when first read.
		/// </summary>
		public DecoStops decostops
		{
			get
			{
				if (m_decostops == null)
					m_decostops = new DecoStops(ID);
				return m_decostops;
			}
		}

		/// <summary>
		/// The dive's gas cylinders, keyed by the dive's ID when first read.
		/// </summary>
		public Tanks tanks
		{
			get
			{
				if (m_tanks == null)
					m_tanks = new Tanks(ID);
				return m_tanks;
			}
		}

		/// <summary>
		/// The dive's photos, keyed by the dive's ID when first read.
		/// </summary>
		public Photos photos
		{
			get
			{
				if (m_photos == null)
					m_photos = new Photos(ID);
				return m_photos;
			}
		}

		/// <summary>
		/// The kit items used on the dive, keyed by the dive's ID when first read; the entry form's
		/// SaveKit stores them.
		/// </summary>
		public KitsDive Kit
		{
			get
			{
				if (m_Kit == null)
					m_Kit = new KitsDive(ID);
				return m_Kit;
			}
		}

		/// <summary>
		/// The dive's GPS points, keyed by the dive's ID when first read.
		/// </summary>
		public GPS gps
		{
			get
			{
				if (m_gps == null)
					m_gps = new GPS(ID);
				return m_gps;
			}
		}

		protected override void doLoad()
		{
			Connection.LoadRecord(this, Connection.logConnection, "Dives_tab", "Id", ID, Columns);
		}

		protected override void doSave()
		{
			Connection.SaveRecord(this, Connection.logConnection, "Dives_tab", "Id", ID, isNewObject, Columns);
			// The children read so far are saved with the dive, new and changed ones alike.
			if (m_decostops != null)
				m_decostops.SaveContents();
			if (m_tanks != null)
				m_tanks.SaveContents();
			if (m_photos != null)
				m_photos.SaveContents();
			if (m_gps != null)
				m_gps.SaveContents();
		}

		/// <summary>
		/// An unsaved copy of the dive with a fresh ID and the given number. Its deco stops are
		/// copied, and stored at once, under the copy's ID.
		/// </summary>
		public Dive Duplicate(int diveNo)
		{
			EnsureLoaded();
			Dive copy = new Dive();
			copy.ProvideNewID(Dives.getNextId());
			foreach (string column in Columns)
			{
				FieldInfo field = typeof(Dive).GetField("m_" + column, BindingFlags.Instance | BindingFlags.NonPublic);
				field.SetValue(copy, field.GetValue(this));
			}
			copy.DiveNo = diveNo;
			copy.LastUpdated = DateTime.Now;
			copy.decostops.Duplicate(decostops);
			return copy;
		}

		// The look-ups below read a dive table as DiveTable's import stores it
		// (RepetitiveDiveTable.saveTable): RDColumn_tab holds the column headings, one pressure
		// group each ("A", "B", ...), RDRow_tab the row headings, the table's depths in its unit,
		// and RD_tab one entry per cell, naming its row and column by their pos and repeating its
		// depth and pressure group, with a time in minutes. Such a table is read thus:
		// - A dive counts at the table's first depth at or below it (depths compared as numbers).
		// - At that depth, an entry's time is the bottom time that brings a diver into the entry's
		//   pressure group; a diver who starts the dive in that group carries the same time as
		//   residual nitrogen. After a dive the diver is in the group of the entry with the least
		//   time that covers the total bottom time; past the last entry the dive is out of the table.
		// - Entries with no depth make the surface interval credit table: in the column of the
		//   group the diver surfaced with, an entry's time is the longest surface interval after
		//   which the diver is in the entry's pressure group. Past the last one the diver has no
		//   group left.

		/// <summary>
		/// The residual nitrogen time of a diver starting in startPG at the depth, in minutes;
		/// -1 when the depth or the group is out of the table.
		/// </summary>
		public static int calcResidualNitrogen(int tableId, double depth, string startPG)
		{
			foreach (string[] entry in AtTableDepth(TableEntries(tableId, null), depth))
			{
				if (entry[1] == startPG)
					return int.Parse(entry[2]);
			}
			return -1;
		}

		/// <summary>
		/// The pressure group after tbt minutes at the depth; "" when out of the table.
		/// </summary>
		public static string FindPG(int tableId, int tbt, double depth)
		{
			return FirstCovering(AtTableDepth(TableEntries(tableId, null), depth), tbt);
		}

		/// <summary>
		/// The pressure group after surfacing in prevPGOut and staying out for si; "" when the
		/// interval clears the group.
		/// </summary>
		public static string FindSIPG(int tableId, string prevPGOut, SurfaceInterval si)
		{
			return FirstCovering(TableEntries(tableId, prevPGOut), si.Days * 1440 + si.Hours * 60 + si.Minutes);
		}

		/// <summary>
		/// The entries (depth, pressure group, time) of the table: with a group, the surface
		/// interval entries in that group's column, else all entries that have a depth.
		/// </summary>
		private static ArrayList TableEntries(int tableId, string group)
		{
			ArrayList entries = new ArrayList();
			string statement = "SELECT RD_tab.depth, RD_tab.pressure_group, RD_tab.time FROM RD_tab WHERE RD_tab.tableId=? AND RD_tab.depth<>''";
			if (group != null)
				statement = "SELECT RD_tab.depth, RD_tab.pressure_group, RD_tab.time FROM RD_tab, RDColumn_tab WHERE RD_tab.tableId=? AND RD_tab.depth='' " +
					"AND RDColumn_tab.tableId=RD_tab.tableId AND RDColumn_tab.pos=RD_tab.[column] AND RDColumn_tab.value=?";
			OleDbConnection conn = new OleDbConnection(Connection.tableConnection);
			try
			{
				conn.Open();
				OleDbCommand cmd = new OleDbCommand(statement, conn);
				cmd.Parameters.AddWithValue("@tableId", tableId);
				if (group != null)
					cmd.Parameters.AddWithValue("@group", group);
				OleDbDataReader reader = cmd.ExecuteReader();
				while (reader.Read())
					entries.Add(new string[] { Connection.getString(reader, 0), Connection.getString(reader, 1), Connection.getString(reader, 2) });
				reader.Close();
			}
			catch (Exception e)
			{
				Log.LogEntry(e.Message, "Dive", "TableEntries");
			}
			finally
			{
				conn.Close();
			}
			return entries;
		}

		/// <summary>
		/// The entries at the table's first depth at or below the given one; none when deeper.
		/// </summary>
		private static ArrayList AtTableDepth(ArrayList entries, double depth)
		{
			double tableDepth = double.MaxValue;
			foreach (string[] entry in entries)
			{
				double d = double.Parse(entry[0], CultureInfo.InvariantCulture);
				if (d >= depth && d < tableDepth)
					tableDepth = d;
			}
			ArrayList found = new ArrayList();
			foreach (string[] entry in entries)
			{
				if (double.Parse(entry[0], CultureInfo.InvariantCulture) == tableDepth)
					found.Add(entry);
			}
			return found;
		}

		/// <summary>
		/// The pressure group of the entry with the least time of at least minutes; "" if none.
		/// </summary>
		private static string FirstCovering(ArrayList entries, int minutes)
		{
			string group = "";
			int least = int.MaxValue;
			foreach (string[] entry in entries)
			{
				int time = int.Parse(entry[2]);
				if (time >= minutes && time < least)
				{
					least = time;
					group = entry[1];
				}
			}
			return group;
		}
	}
}
