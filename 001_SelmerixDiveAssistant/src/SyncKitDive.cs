using System;
using System.Collections;
using System.Data.OleDb;
using System.Xml;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// The kit used on each dive: links of KitDive_tab (DiveId, KitId), which have no ids of their
	/// own and so no map. The handheld sends the links of its changed dives (a flat list
	/// kitdives of kitdive with dive_id and kit_id), which replace the desktop's links of those
	/// dives; the desktop sends, under kitdives/new, the links of its dives changed since the last
	/// exchange that the handheld did not send, which replace the handheld's. Ids are translated
	/// through the dive and kit helpers in ProcessData, once new dives and kit are paired.
	/// </summary>
	public class SyncKitDive
	{
		private ArrayList ppcLinks = new ArrayList();
		private DateTime lastSynced;

		public void ProcessKitDives(SyncDives diveSync, XmlNode divelog, DateTime lastSynced, SyncResults results)
		{
			this.lastSynced = lastSynced;
			foreach (XmlNode node in divelog["kitdives"].ChildNodes)
				ppcLinks.Add(new int[] { int.Parse(node["dive_id"].InnerText), int.Parse(node["kit_id"].InnerText) });
		}

		public void ProcessData(SyncDives diveSync, SyncDiveKit kitSync, XmlDocument doc, XmlNode root, SyncResults results)
		{
			ArrayList ppcDives = new ArrayList();
			foreach (int[] link in ppcLinks)
			{
				int desktopDive = diveSync.GetDesktopId(link[0]);
				if (!ppcDives.Contains(link[0]))
				{
					ppcDives.Add(link[0]);
					Connection.RunStatement("DELETE FROM KitDive_tab WHERE DiveId=?", desktopDive);
				}
				bool ok = Connection.RunStatement("INSERT INTO KitDive_tab (DiveId, KitId) VALUES (?, ?)", desktopDive, kitSync.GetDesktopId(link[1]));
				results.AddResult(ok, link[0], "PPCDiveID:" + link[0] + " PPCKitID:" + link[1], "KitDive", "Insert", "Download");
			}

			XmlNode listNode = SyncTable.AddElement(doc, root, "kitdives", null);
			XmlNode newNode = SyncTable.AddElement(doc, listNode, "new", null);
			OleDbConnection conn = new OleDbConnection(Connection.logConnection);
			try
			{
				conn.Open();
				OleDbCommand cmd = new OleDbCommand("SELECT k.DiveId, k.KitId FROM KitDive_tab k, Dives_tab d WHERE d.Id=k.DiveId AND d.LastUpdated > ?", conn);
				cmd.Parameters.AddWithValue("@lastSynced", Connection.DateString(lastSynced));
				OleDbDataReader reader = cmd.ExecuteReader();
				while (reader.Read())
				{
					int ppcDive = diveSync.GetPocketPCId(reader.GetInt32(0));
					if (ppcDives.Contains(ppcDive))
						continue;
					XmlNode node = SyncTable.AddElement(doc, newNode, "kitdive", null);
					SyncTable.AddElement(doc, node, "dive_id", ppcDive.ToString());
					SyncTable.AddElement(doc, node, "kit_id", kitSync.GetPocketPCId(reader.GetInt32(1)).ToString());
					results.AddResult(true, reader.GetInt32(0), "DesktopDiveID:" + reader.GetInt32(0) + " DesktopKitID:" + reader.GetInt32(1), "KitDive", "Insert", "Upload");
				}
				reader.Close();
			}
			catch (Exception e)
			{
				Log.LogEntry("Exception:" + e.Message, "SyncKitDive", "ProcessData");
			}
			finally
			{
				conn.Close();
			}
		}
	}
}
