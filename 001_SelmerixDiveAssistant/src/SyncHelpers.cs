/*
 * Binds each exchanged table to SyncTable by giving its table name, parent-id column, data columns
 * and record names; the base class does the reading, conflict choice and export. For each helper,
 * the Process method that calls Import must run before ProcessData, because Import loads the id
 * map and change lists that Export uses. A child's ProcessData takes its parent's helper and must
 * follow that parent's ProcessData, since only then are the parent's new records paired and child
 * parent ids translatable.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.Xml;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// The divers (Divers_tab): the root of the exchange, parent of most other records.
	/// </summary>
	public class SyncDiver : SyncTable
	{
		/// <summary>
		/// The map table comes from the class name after its first four letters, here
		/// SynchronizeDiver_tab. The type Diver gives the record element diver and the max element
		/// max_diverid.
		/// </summary>
		public SyncDiver() : base("Divers_tab", null,
			new string[] { "FirstName", "LastName", "Unit", "DefaultTable", "Gas", "Deco", "SupportLock", "AutoCalc" }, "Diver", "divers")
		{
		}

		public void ProcessDivers(XmlNode divelog, DateTime lastSynced, SyncResults results)
		{
			Import(divelog, lastSynced, results);
		}

		/// <summary>
		/// A null parent makes Export keep ParentId as read. No parent column is written for this
		/// root table.
		/// </summary>
		public void ProcessData(XmlDocument doc, XmlNode root, SyncResults results)
		{
			Export(null, doc, root, results);
		}
	}

	/// <summary>
	/// A diver's emergency contacts (Emergency_tab).
	/// </summary>
	public class SyncEmergency : SyncTable
	{
		/// <summary>
		/// DiverId is read from the handheld element diver_id and translated through the diver
		/// helper. These records arrive under emergencies, each as emergency.
		/// </summary>
		public SyncEmergency() : base("Emergency_tab", "DiverId", new string[] { "Name", "Relationship", "Phone" }, "Emergency", "emergencies")
		{
		}

		public void ProcessEmergency(XmlNode divelog, DateTime lastSynced, SyncResults results)
		{
			Import(divelog, lastSynced, results);
		}

		/// <summary>
		/// A diver the map does not pair translates to -1, so diverSync's ProcessData must already
		/// have paired new divers.
		/// </summary>
		public void ProcessData(SyncDiver diverSync, XmlDocument doc, XmlNode root, SyncResults results)
		{
			Export(diverSync, doc, root, results);
		}
	}

	/// <summary>
	/// A diver's locations (Locations_tab).
	/// </summary>
	public class SyncLocations : SyncTable
	{
		public SyncLocations() : base("Locations_tab", "DiverId", new string[] { "Location", "State", "Country" }, "Location", "locations")
		{
		}

		public void ProcessLocations(XmlNode divelog, DateTime lastSynced, SyncResults results)
		{
			Import(divelog, lastSynced, results);
		}

		public void ProcessData(SyncDiver diverSync, XmlDocument doc, XmlNode root, SyncResults results)
		{
			Export(diverSync, doc, root, results);
		}
	}

	/// <summary>
	/// The dive sites of a location (DiveSites_tab).
	/// </summary>
	public class SyncDiveSites : SyncTable
	{
		/// <summary>
		/// The parent is a location: location_id is translated through the SyncLocations helper,
		/// whose ProcessData must come first.
		/// </summary>
		public SyncDiveSites() : base("DiveSites_tab", "LocationId", new string[] { "Name" }, "DiveSite", "divesites")
		{
		}

		public void ProcessDiveSites(XmlNode divelog, DateTime lastSynced, SyncResults results)
		{
			Import(divelog, lastSynced, results);
		}

		public void ProcessData(SyncLocations locationsSync, XmlDocument doc, XmlNode root, SyncResults results)
		{
			Export(locationsSync, doc, root, results);
		}
	}

	/// <summary>
	/// A diver's qualifications (DiverQualifications_tab).
	/// </summary>
	public class SyncDiverQualifications : SyncTable
	{
		/// <summary>
		/// Multi-word columns become underscored elements, such as CertificationNumber as
		/// certification_number.
		/// </summary>
		public SyncDiverQualifications() : base("DiverQualifications_tab", "DiverId",
			new string[] { "Organisation", "Qualification", "CertificationNumber", "CertificationDate", "Instructor" }, "Qualification", "qualifications")
		{
		}

		public void ProcessQualifications(XmlNode divelog, DateTime lastSynced, SyncResults results)
		{
			Import(divelog, lastSynced, results);
		}

		public void ProcessData(SyncDiver diverSync, XmlDocument doc, XmlNode root, SyncResults results)
		{
			Export(diverSync, doc, root, results);
		}
	}

	/// <summary>
	/// A diver's kit (DiveKit_tab).
	/// </summary>
	public class SyncDiveKit : SyncTable
	{
		public SyncDiveKit() : base("DiveKit_tab", "DiverId", new string[] { "Type", "Model", "Brand" }, "DiveKit", "divekit")
		{
		}

		public void ProcessDiveKit(XmlNode divelog, DateTime lastSynced, SyncResults results)
		{
			Import(divelog, lastSynced, results);
		}

		public void ProcessData(SyncDiver diverSync, XmlDocument doc, XmlNode root, SyncResults results)
		{
			Export(diverSync, doc, root, results);
		}
	}

	/// <summary>
	/// The services of a kit item (KitServiceHistory_tab).
	/// </summary>
	public class SyncDiveKitServiceHistory : SyncTable
	{
		/// <summary>
		/// The map table, SynchronizeDiveKitServiceHistory_tab, follows the class name, while the
		/// delete type is KitService and kit_id is translated through the kit helper.
		/// </summary>
		public SyncDiveKitServiceHistory() : base("KitServiceHistory_tab", "KitId",
			new string[] { "ServiceDate", "Description", "ServicedBy" }, "KitService", "kitservices")
		{
		}

		public void ProcessDiveKitHistory(XmlNode divelog, DateTime lastSynced, SyncResults results)
		{
			Import(divelog, lastSynced, results);
		}

		public void ProcessData(SyncDiveKit divekitSync, XmlDocument doc, XmlNode root, SyncResults results)
		{
			Export(divekitSync, doc, root, results);
		}
	}

	/// <summary>
	/// A diver's dives (Dives_tab), every column of Dive.
	/// </summary>
	public class SyncDives : SyncTable
	{
		public SyncDives() : base("Dives_tab", "DiverId", DiveColumns(), "Dive", "dives")
		{
		}

		/// <summary>
		/// Dive.Columns less DiverId and LastUpdated.
		/// </summary>
		private static string[] DiveColumns()
		{
			// With n entries this keeps n-2 copied from index 1. For n = 10 it takes indices 1 to
			// 8; n below 2 gives a negative size and throws.
			string[] columns = new string[Dive.Columns.Length - 2];
			Array.Copy(Dive.Columns, 1, columns, 0, columns.Length);
			return columns;
		}

		public void ProcessDives(XmlNode divelog, DateTime lastSynced, SyncResults results)
		{
			Import(divelog, lastSynced, results);
		}

		public void ProcessData(SyncDiver diverSync, XmlDocument doc, XmlNode root, SyncResults results)
		{
			Export(diverSync, doc, root, results);
		}
	}

	/// <summary>
	/// The deco stops of a dive (DecoStops_tab).
	/// </summary>
	public class SyncDecoStops : SyncTable
	{
		public SyncDecoStops() : base("DecoStops_tab", "DiveId", new string[] { "Depth", "Time" }, "DecoStop", "decostops")
		{
		}

		public void ProcessDecoStops(XmlNode divelog, DateTime lastSynced, SyncResults results)
		{
			Import(divelog, lastSynced, results);
		}

		/// <summary>
		/// divesSync's ProcessData must come first, so dives new on either side are paired before
		/// DiveId is translated.
		/// </summary>
		public void ProcessData(SyncDives divesSync, XmlDocument doc, XmlNode root, SyncResults results)
		{
			Export(divesSync, doc, root, results);
		}
	}

	/// <summary>
	/// A diver's weightings (Weightings_tab).
	/// </summary>
	public class SyncWeight : SyncTable
	{
		public SyncWeight() : base("Weightings_tab", "DiverId", new string[] { "Name", "Weight" }, "Weighting", "weightings")
		{
		}

		public void ProcessWeights(XmlNode divelog, DateTime lastSynced, SyncResults results)
		{
			Import(divelog, lastSynced, results);
		}

		public void ProcessData(SyncDiver diverSync, XmlDocument doc, XmlNode root, SyncResults results)
		{
			Export(diverSync, doc, root, results);
		}
	}

	/// <summary>
	/// A diver's dive operators (Operators_tab).
	/// </summary>
	public class SyncOperator : SyncTable
	{
		public SyncOperator() : base("Operators_tab", "DiverId", new string[] { "Name" }, "Operator", "operators")
		{
		}

		public void ProcessOperators(XmlNode divelog, DateTime lastSynced, SyncResults results)
		{
			Import(divelog, lastSynced, results);
		}

		public void ProcessData(SyncDiver diverSync, XmlDocument doc, XmlNode root, SyncResults results)
		{
			Export(diverSync, doc, root, results);
		}
	}

	/// <summary>
	/// The GPS points of a dive (GPS_tab).
	/// </summary>
	public class SyncGPS : SyncTable
	{
		/// <summary>
		/// The record element is gps and the max element max_gpsid.
		/// </summary>
		public SyncGPS() : base("GPS_tab", "DiveId", new string[] { "Latitude", "Longitude", "Comment" }, "GPS", "gps")
		{
		}

		public void ProcessGPS(XmlNode divelog, DateTime lastSynced, SyncResults results)
		{
			Import(divelog, lastSynced, results);
		}

		public void ProcessData(SyncDives divesSync, XmlDocument doc, XmlNode root, SyncResults results)
		{
			Export(divesSync, doc, root, results);
		}
	}

	/// <summary>
	/// The dive organisations list; nothing of it is exchanged.
	/// </summary>
	public class SyncDiveOrganisations
	{
	}

	/// <summary>
	/// The qualifications list; nothing of it is exchanged.
	/// </summary>
	public class SyncDiveQualifications
	{
	}
}
