using System;
using System.Xml;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// A gas mix (a row of GasMixes_tab) as the exchange carries it between the databases and the
	/// XML files.
	/// </summary>
	public class AirCylinder
	{
		public int Cylinder;
		public int DiveId;
		public string TankSize;
		public string PressureStart;
		public string PressureEnd;
		public string O2;
		public string N2;
		public string He;
		public DateTime LastUpdated;

		/// <summary>
		/// Inserts the row with id Cylinder (isNew) or updates it.
		/// </summary>
		public bool SaveToDatabase(bool isNew)
		{
			return Connection.SaveRecord(Connection.logConnection, "GasMixes_tab", "Cylinder", Cylinder, isNew,
				new string[] { "DiveId", "TankSize", "PressureStart", "PressureEnd", "O2", "N2", "He", "LastUpdated" },
				new object[] { DiveId, TankSize, PressureStart, PressureEnd, O2, N2, He, Connection.DateString(LastUpdated) });
		}

		/// <summary>
		/// Appends a mix element under parent, with ppcId as its id.
		/// </summary>
		public bool SaveToXML(int ppcId, XmlDocument doc, XmlNode parent)
		{
			try
			{
				XmlNode node = SyncTable.AddElement(doc, parent, "mix", null);
				SyncTable.AddElement(doc, node, "id", ppcId.ToString());
				SyncTable.AddElement(doc, node, "diveId", DiveId.ToString());
				SyncTable.AddElement(doc, node, "tank_size", TankSize);
				SyncTable.AddElement(doc, node, "pressure_start", PressureStart);
				SyncTable.AddElement(doc, node, "pressure_end", PressureEnd);
				SyncTable.AddElement(doc, node, "o2", O2);
				SyncTable.AddElement(doc, node, "n2", N2);
				SyncTable.AddElement(doc, node, "he", He);
				SyncTable.AddElement(doc, node, "lastupdated", Connection.DateString(LastUpdated));
				return true;
			}
			catch (Exception e)
			{
				Log.LogEntry("Exception:" + e.Message, "AirCylinder", "SaveToXML");
				return false;
			}
		}
	}
}
