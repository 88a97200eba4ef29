/*
 * Reconciles gas mix records between the Pocket PC, whose data arrives as an XML dive log, and the
 * desktop database, using SynchronizeGasMixes_tab to pair device IDs with desktop IDs.
 * ProcessGasMixes must run first: it applies device deletions, reloads the ID map, then sorts
 * device mixes and the desktop mixes changed since the sync date into new and updated lists.
 * ProcessData then inserts device-new mixes with fresh desktop IDs, writes desktop-new mixes to
 * the reply XML with fresh device IDs, and settles mixes changed on both sides by the later
 * LastUpdated. Each pairing made is added to the map, and each outcome goes to SyncResults.
 */
using System;
using System.Xml;
using System.Data.OleDb;
using System.Collections;
using OpenNETCF.Desktop.Communication;
using System.Windows.Forms;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// Summary description for SyncGasMixes.
	/// </summary>
	public class SyncGasMixes
	{
		/// <summary>
		/// Pairs of device and desktop gas mix IDs, loaded from SynchronizeGasMixes_tab and
		/// extended by AddSyncEntry; every ID lookup scans it linearly.
		/// </summary>
		ArrayList syncGasMixesList;
		/// <summary>
		/// Device mixes split by whether their ID is already in the map; the two desktop lists
		/// below split desktop mixes the same way.
		/// </summary>
		ArrayList ppcGasMixesNew;
		ArrayList ppcGasMixesUpdated;
		ArrayList desktopGasMixesNew;
		ArrayList desktopGasMixesUpdated;
		/// <summary>
		/// Highest IDs seen on each side, which ProcessData increments to give IDs to mixes copied
		/// across.
		/// </summary>
		int MaxPPCGasMix;
		int MaxDesktopGasMix;

		public SyncGasMixes()
		{
			syncGasMixesList = new ArrayList();
			ppcGasMixesNew = new ArrayList();
			ppcGasMixesUpdated = new ArrayList();
			desktopGasMixesNew = new ArrayList();
			desktopGasMixesUpdated = new ArrayList();
			MaxPPCGasMix = 0;
			MaxDesktopGasMix = 0;
		}

		public void ProcessGasMixes(XmlNode xmlDiveLogNode, DateTime syncDate, SyncResults results)
		{
			// The map is loaded before the deletes so GetDesktopId can resolve device IDs, and
			// reloaded afterwards because the deletes remove map rows.
			LoadGasMixesMap();
			ProcessPPCDelete(xmlDiveLogNode, results);
			LoadGasMixesMap();
			LoadPPCGasMixes(xmlDiveLogNode);
			LoadDesktopGasMixes(syncDate);
		}

		/// <summary>
		/// The list is cleared first so that the second call in ProcessGasMixes does not duplicate
		/// entries. If the query fails, the exception is logged and swallowed, and the list may be
		/// empty or partial.
		/// </summary>
		private void LoadGasMixesMap()
		{
			int ppcId;
			int desktopId;
			string sql;
			SynchronizeMap syncMap;
			OleDbConnection  myConnection = new OleDbConnection(Connection.logConnection);
			syncGasMixesList.Clear();
			try
			{
				myConnection.Open();
				sql = "SELECT Desktop, PocketPC FROM SynchronizeGasMixes_tab";
				OleDbCommand myCommand = new OleDbCommand(sql, myConnection);
				OleDbDataReader myReader = myCommand.ExecuteReader();
				while (myReader.Read())
				{
					// Column 0 is the desktop ID and column 1 the device ID, as in the SELECT,
					// while SynchronizeMap takes the device ID first.
					desktopId = myReader.GetInt32(0);
					ppcId = myReader.GetInt32(1);
					syncMap = new SynchronizeMap(ppcId, desktopId);
					syncGasMixesList.Add(syncMap);
				}
				myReader.Close();
				myReader = null;
				myCommand = null;
				myConnection.Close();
			}
			catch (Exception exception)
			{
				Log.LogEntry("Exception:" + exception.Message, "SyncGasMixes", "LoadGasMixesMap");
				Console.WriteLine("Error: {0}", exception.ToString());
			}
		}

		/// <summary>
		/// For each delete of type Air, maps the device ID to its desktop ID, removes the gas mix
		/// row and its map row, and records the deletion; deletes of other types are skipped.
		/// </summary>
		private void ProcessPPCDelete(XmlNode xmlDiveLogNode, SyncResults results)
		{
			int id;
			int desktopId;
			string sql;
			XmlNode child;
			XmlNode deleted;
			XmlNodeList deletedNodes;
			// The dive log must contain a deletes element, or the next line throws a
			// NullReferenceException.
			deleted = xmlDiveLogNode.SelectSingleNode("deletes");
			deletedNodes = deleted.SelectNodes("delete");
			foreach(XmlNode node in deletedNodes)
			{
				child = node.SelectSingleNode("type");
				if (child.InnerText == "Air")
				{
					child = node.SelectSingleNode("id");
					id = int.Parse(child.InnerText);
					// An ID missing from the map gives -1, so both DELETE statements then target
					// -1.
					desktopId = GetDesktopId(id);
					sql = "DELETE FROM GasMixes_tab WHERE Cylinder=" + desktopId.ToString();
					Connection.RunStatement(sql);
					results.AddResult(true, id, "GasMixID:" + id.ToString() + " DesktopID:" + desktopId.ToString(),
						"GasMix", "Delete", "Upload");
					sql = "DELETE FROM SynchronizeGasMixes_tab WHERE Desktop=" + desktopId.ToString();
					Connection.RunStatement(sql);
				}
			}
		}
		/// <summary>
		/// Reads every child of the mixes element into an AirCylinder and files it as updated when
		/// its device ID is already mapped, else as new; max_mixid sets where new device IDs start
		/// in ProcessData.
		/// </summary>
		private void LoadPPCGasMixes(XmlNode xmlDiveLogNode)
		{
			AirCylinder aGasMix;
			XmlNode xGasMixes;
			XmlNodeList xGasMixesList;
			XmlNode child;
			XmlNode xGasMix;
			child = xmlDiveLogNode["max_mixid"];
			MaxPPCGasMix = int.Parse(child.InnerText);
			xGasMixes = xmlDiveLogNode["mixes"];
			xGasMixesList = xGasMixes.ChildNodes;
			for(int j=0; j < xGasMixesList.Count; j++)
			{
				aGasMix = new AirCylinder();
				xGasMix = xGasMixesList[j];
				child = xGasMix["id"];
				// Each mix must have all these elements; a missing one throws, and int.Parse and
				// DateTime.Parse throw on malformed text.
				aGasMix.Cylinder = int.Parse(child.InnerText);
				child = xGasMix["diveId"];
				aGasMix.DiveId = int.Parse(child.InnerText);
				child = xGasMix["tank_size"];
				aGasMix.TankSize = child.InnerText;
				child = xGasMix["pressure_start"];
				aGasMix.PressureStart = child.InnerText;
				child = xGasMix["pressure_end"];
				aGasMix.PressureEnd = child.InnerText;
				child = xGasMix["o2"];
				aGasMix.O2 = child.InnerText;
				child = xGasMix["n2"];
				aGasMix.N2 = child.InnerText;
				child = xGasMix["he"];
				aGasMix.He = child.InnerText;
				child = xGasMix["lastupdated"];
				aGasMix.LastUpdated = DateTime.Parse(child.InnerText);
				if (CheckPPCExists(aGasMix.Cylinder))
				{
					ppcGasMixesUpdated.Add(aGasMix);
				}
				else
				{
					ppcGasMixesNew.Add(aGasMix);
				}
			}
		}

		/// <summary>
		/// Stops at the first map entry with this device ID.
		/// </summary>
		private bool CheckPPCExists(int Id)
		{
			bool exists = false;
			int i = 0;
			SynchronizeMap syncMap;
			while (!exists && i < syncGasMixesList.Count)
			{
				syncMap = (SynchronizeMap)syncGasMixesList[i];
				if (syncMap.PocketPC == Id)
				{
					exists = true;
				}
				i++;
			}
			return exists;
		}

		/// <summary>
		/// Stops at the first map entry with this desktop ID.
		/// </summary>
		private bool CheckDesktopExists(int Id)
		{
			bool exists = false;
			int i = 0;
			SynchronizeMap syncMap;
			while (!exists && i < syncGasMixesList.Count)
			{
				syncMap = (SynchronizeMap)syncGasMixesList[i];
				if (syncMap.Desktop == Id)
				{
					exists = true;
				}
				i++;
			}
			return exists;
		}

		/// <summary>
		/// Reads the highest desktop Cylinder ID, then every desktop mix with LastUpdated after
		/// syncDate, filing each as updated or new by whether its desktop ID is mapped. On a
		/// database error it logs and keeps whatever was already read; finally closes the
		/// connection.
		/// </summary>
		private void LoadDesktopGasMixes(DateTime syncDate)
		{
			AirCylinder aGasMix;
			string sql;
			OleDbConnection  myConnection = new OleDbConnection(Connection.logConnection);
			try
			{
				myConnection.Open();
				sql = "SELECT MAX(Cylinder) FROM GasMixes_tab";
				OleDbCommand myCommand = new OleDbCommand(sql, myConnection);
				OleDbDataReader myReader = myCommand.ExecuteReader();
				myReader.Read();
				// MAX over an empty table yields NULL; how that becomes an int is left to
				// Connection.getInt.
				MaxDesktopGasMix = Connection.getInt(myReader, 0);
				myReader.Close();

				sql = "SELECT Cylinder, DiveId, TankSize, PressureStart, PressureEnd, O2, N2, He, LastUpdated FROM GasMixes_tab " 
					+ " WHERE LastUpdated > #" + Connection.DateString(syncDate) + "#";
				myCommand = new OleDbCommand(sql, myConnection);
				myReader = myCommand.ExecuteReader();
				while (myReader.Read())
				{
					aGasMix = new AirCylinder();
					aGasMix.Cylinder = myReader.GetInt32(0);
					aGasMix.DiveId = myReader.GetInt32(1);
					aGasMix.TankSize = myReader.GetString(2);
					aGasMix.PressureStart = myReader.GetString(3);
					aGasMix.PressureEnd= myReader.GetString(4);
					aGasMix.O2 = myReader.GetString(5);
					aGasMix.N2 = myReader.GetString(6);
					aGasMix.He = myReader.GetString(7);
					aGasMix.LastUpdated = Connection.getDate(myReader, 8);
					if (CheckDesktopExists(aGasMix.Cylinder))
					{
						desktopGasMixesUpdated.Add(aGasMix);
					}
					else
					{
						desktopGasMixesNew.Add(aGasMix);
					}
					aGasMix = null;
				}
				myReader.Close();
			}
			catch (Exception exception)
			{
				Log.LogEntry("Exception:" + exception.Message, "SyncGasMixes", "LoadDesktopGasMixes");
				Console.WriteLine("Error: {0}", exception.ToString());
			}
			finally
			{
				myConnection.Close();
			}
		}

		/// <summary>
		/// ProcessData needs the lists filled by ProcessGasMixes. The desktop lists were read
		/// before the inserts below, so the device mixes inserted here are not sent back as
		/// desktop-new.
		/// </summary>
		public void ProcessData(SyncDives divesSync, XmlDocument xDoc, XmlNode xRoot, SyncResults results)
		{
			XmlNode mixesNode;
			XmlNode newMixes;
			XmlNode updatedMixes;
			int i;
			int diveId;
			int ppcCylinder;
			int desktopCylinder;
			int desktopDiveId;
			AirCylinder aCylinder;
			AirCylinder existingCylinder;

			// Each device-new mix gets the next desktop ID and a desktop dive ID, is inserted, and
			// is mapped even when the save fails. E.g. with MaxDesktopGasMix at 12, device mix 3
			// becomes desktop mix 13 and the map gains device 3 to desktop 13.
			for(i = 0; i < ppcGasMixesNew.Count; i++)
			{
				aCylinder = (AirCylinder)ppcGasMixesNew[i];
				MaxDesktopGasMix++;
				ppcCylinder = aCylinder.Cylinder;
				diveId = aCylinder.DiveId;
				aCylinder.Cylinder = MaxDesktopGasMix;
				aCylinder.DiveId = divesSync.GetDesktopId(diveId);
				if (aCylinder.SaveToDatabase(true))
				{
					results.AddResult(true, ppcCylinder, "PPCID:" + ppcCylinder + " DesktopID:" + MaxDesktopGasMix, "GasMix", "Insert", "Download");				
				}
				else
				{
					results.AddResult(false, ppcCylinder, "PPCID:" + ppcCylinder + " DesktopID:" + MaxDesktopGasMix, "GasMix", "Insert", "Download");				
				}
				AddSyncEntry(ppcCylinder, MaxDesktopGasMix);
			}

			// The reply XML gets a mixes element holding a new list and an update list.
			mixesNode = xDoc.CreateNode(XmlNodeType.Element, "mixes", null);
			xRoot.AppendChild(mixesNode);

			newMixes = xDoc.CreateNode(XmlNodeType.Element, "new", null);
			mixesNode.AppendChild(newMixes);
			// Desktop-new mixes take device IDs counting up from max_mixid, with dive IDs
			// translated to the device's, and are written under new and mapped.
			for(i = 0; i < desktopGasMixesNew.Count; i++)
			{
				MaxPPCGasMix++;
				aCylinder = (AirCylinder)desktopGasMixesNew[i];
				desktopCylinder = aCylinder.Cylinder;
				desktopDiveId = aCylinder.DiveId;
				aCylinder.Cylinder = MaxPPCGasMix;
				aCylinder.DiveId = divesSync.GetPocketPCId(desktopDiveId);
				if (aCylinder.SaveToXML(MaxPPCGasMix, xDoc, newMixes))
				{
					results.AddResult(true, desktopCylinder, "PPCID:" + MaxPPCGasMix + " DesktopID:" + desktopCylinder, "GasMix", "Insert", "Upload");				
				}
				else
				{
					results.AddResult(false, desktopCylinder, "PPCID:" + MaxPPCGasMix + " DesktopID:" + desktopCylinder, "GasMix", "Insert", "Upload");				

				}
				AddSyncEntry(MaxPPCGasMix, desktopCylinder);
			}

			updatedMixes = xDoc.CreateNode(XmlNodeType.Element, "update", null);
			mixesNode.AppendChild(updatedMixes);

			// If the desktop has no change to the same mix since the sync date, the device version
			// is saved; otherwise the later LastUpdated wins, and a tie goes to the desktop.
			for(i = 0; i < ppcGasMixesUpdated.Count; i++)
			{
				aCylinder = (AirCylinder)ppcGasMixesUpdated[i];
				ppcCylinder = aCylinder.Cylinder;
				diveId = aCylinder.DiveId;
				desktopCylinder = GetDesktopId(ppcCylinder);
				desktopDiveId = divesSync.GetDesktopId(diveId);
				existingCylinder = FindUpdatedDesktop(desktopCylinder);
				if (existingCylinder == null)
				{
					// update hasn't been changed, PPC simply saves update
					aCylinder.Cylinder = desktopCylinder;
					aCylinder.DiveId = desktopDiveId;
					if (aCylinder.SaveToDatabase(false))
					{
						results.AddResult(true, ppcCylinder, "PPCID:" + ppcCylinder + " DesktopID:" + desktopCylinder, "GasMix", "Update", "Download");				
					}
					else
					{
						results.AddResult(false, ppcCylinder, "PPCID:" + ppcCylinder + " DesktopID:" + desktopCylinder, "GasMix", "Update", "Download");				
					}
				}
				else
				{
					// update has been changed, find latest date.
					if (aCylinder.LastUpdated > existingCylinder.LastUpdated)
					{
						// PPC changed last, PPC wins
						aCylinder.Cylinder = desktopCylinder;
						aCylinder.DiveId = desktopDiveId;
						if (aCylinder.SaveToDatabase(false))
						{
							results.AddResult(true, ppcCylinder, "PPCID:" + ppcCylinder + " DesktopID:" +desktopCylinder, "GasMix", "Update", "Download");				
						}
						else
						{
							results.AddResult(false, ppcCylinder, "PPCID:" + ppcCylinder + " DesktopID:" + desktopCylinder, "GasMix", "Update", "Download");				
						}
						// don't send changes back to PPC from other side
						desktopGasMixesUpdated.Remove(existingCylinder);
					}
					else
					{
						// desktop changed last, Desktop wins
						existingCylinder.DiveId = diveId;
						if (existingCylinder.SaveToXML(ppcCylinder, xDoc, updatedMixes))
						{
							results.AddResult(true, desktopCylinder, "PPCID:" + ppcCylinder + " DesktopID:" + desktopCylinder, "GasMix", "Update", "Upload");				
						}
						else
						{
							results.AddResult(false, desktopCylinder, "PPCID:" + ppcCylinder + " DesktopID:" + desktopCylinder, "GasMix", "Update", "Upload");				
						}
						desktopGasMixesUpdated.Remove(existingCylinder);
					}
				}
			}
			// Desktop updates left here had no competing device change; each was mapped when
			// filed, so GetPocketPCId finds its device ID.
			for(i = 0; i < desktopGasMixesUpdated.Count; i++)
			{
				existingCylinder = (AirCylinder)desktopGasMixesUpdated[i];
				ppcCylinder = GetPocketPCId(existingCylinder.Cylinder);
				diveId = existingCylinder.DiveId;
				existingCylinder.DiveId = divesSync.GetPocketPCId(diveId);
				if (existingCylinder.SaveToXML(ppcCylinder, xDoc, updatedMixes))
				{
					results.AddResult(true, ppcCylinder, "PPCID:" + ppcCylinder + " DesktopID:" + existingCylinder.Cylinder, "GasMix", "Update", "Upload");				
				}
				else
				{
					results.AddResult(false, ppcCylinder, "PPCID:" + ppcCylinder + " DesktopID:" + existingCylinder.Cylinder, "GasMix", "Update", "Upload");				
				}
			}
		}

		/// <summary>
		/// Returns the first desktop-updated mix with this desktop ID, or null when the desktop did
		/// not change it since the sync date.
		/// </summary>
		private AirCylinder FindUpdatedDesktop(int DesktopId)
		{
			int i = 0;
			bool exists = false;
			AirCylinder bCylinder;
			AirCylinder retCylinder = null;
			while (!exists && i < desktopGasMixesUpdated.Count)
			{
				bCylinder = (AirCylinder)desktopGasMixesUpdated[i];
				if (bCylinder.Cylinder == DesktopId)
				{
					retCylinder = bCylinder;
					exists = true;
				}
				i++;
			}
			return retCylinder;
		}

		/// <summary>
		/// Adds the pair to the in-memory map before the database insert, so later lookups in this
		/// run see it even if the insert fails. The VALUES list has no column names, so desktop ID,
		/// device ID and current time must match the table's column order.
		/// </summary>
		private void AddSyncEntry(int ppcId, int desktopId)
		{
			string sql;
			OleDbConnection  myConnection = new OleDbConnection(Connection.logConnection);
			try
			{
				SynchronizeMap syncMap = new SynchronizeMap(ppcId, desktopId);
				syncGasMixesList.Add(syncMap);
				myConnection.Open();
				sql = "INSERT INTO SynchronizeGasMixes_tab VALUES(" + desktopId.ToString() 
					+ "," + ppcId.ToString() + ", '" + Connection.DateString(DateTime.Now) + "')";
				OleDbCommand myCommand = new OleDbCommand(sql, myConnection);
				myCommand.ExecuteNonQuery();
				myConnection.Close();
			}
			catch (Exception exception)
			{
				Log.LogEntry("Exception:" + exception.Message, "SyncGasMixes", "AddSyncEntry");
				Console.WriteLine("Error: {0}", exception.ToString());
			}
		}

		/// <summary>
		/// Maps a device ID to its desktop ID through the in-memory map, returning -1 when
		/// unmapped; GetPocketPCId does the reverse. Both rely on the map loaded in
		/// ProcessGasMixes.
		/// </summary>
		public int GetDesktopId(int PPCId)
		{
			int i = 0;
			SynchronizeMap syncMap;
			bool exists = false;
			int retId = -1;
			while (!exists && i < syncGasMixesList.Count)
			{
				syncMap = (SynchronizeMap)syncGasMixesList[i];
				if (syncMap.PocketPC == PPCId)
				{
					exists = true;
					retId = syncMap.Desktop;
				}
				i++;
			}
			return retId;

		}
		public int GetPocketPCId(int DesktopId)
		{
			int i = 0;
			SynchronizeMap syncMap;
			bool exists = false;
			int retId = -1;
			while (!exists && i < syncGasMixesList.Count)
			{
				syncMap = (SynchronizeMap)syncGasMixesList[i];
				if (syncMap.Desktop == DesktopId)
				{
					exists = true;
					retId = syncMap.PocketPC;
				}
				i++;
			}
			return retId;
		}

	}
}
