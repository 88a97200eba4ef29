using System;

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
	}
}
