/*
 * Synchronizes buddy records between a Pocket PC dive log sent as XML and the desktop database,
 * using SynchronizeBuddies_tab to pair each Pocket PC id with a desktop id. ProcessBuddies must
 * run first: it applies Pocket PC deletes and sorts both sides' changed buddies into new and
 * updated lists. ProcessData then writes Pocket PC changes into the database and desktop changes
 * into a buddies element of the outgoing XML. Buddies changed on both sides are settled by
 * LastUpdated. The id map and the two max-id counters are state that both phases read and extend.
 */
using System;
using System.Text;
using System.Data;
using System.Xml;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Collections;

namespace Selmerix.DiveAssistant {
    public class SyncBuddies {
	/// <summary>
	/// In-memory copy of SynchronizeBuddies_tab. Each SynchronizeMap pairs one Pocket PC id with
	/// one desktop id, and lookups scan this list in order, so the first matching pair wins.
	/// </summary>
	private ArrayList syncBuddiesList;
	
	/// <summary>
	/// Pocket PC buddies from the XML, split by whether their Pocket PC id is already in the map.
	/// </summary>
	private ArrayList ppcBuddiesNew;
	private ArrayList ppcBuddiesUpdated;

	/// <summary>
	/// Desktop rows changed after the sync date, split by whether their desktop id is already
	/// mapped. ProcessData removes each updated entry that it matches against a Pocket PC update.
	/// </summary>
	private ArrayList desktopBuddiesNew;
	private ArrayList desktopBuddiesUpdated;

	/// <summary>
	/// Highest ids in use on each side. ProcessData increments these before each new record copied
	/// across. For example, a desktop max of 12 gives the first new Pocket PC buddy desktop id 13.
	/// </summary>
	private int ppcMaxBuddyId;
	private int desktopMaxBuddyId;

	public SyncBuddies() {
		ppcMaxBuddyId = 0;
		desktopMaxBuddyId = 0;
		syncBuddiesList = new ArrayList();
		
		ppcBuddiesNew = new ArrayList();
		ppcBuddiesUpdated = new ArrayList();
		
		desktopBuddiesNew = new ArrayList();
		desktopBuddiesUpdated = new ArrayList();
	}

	/// <summary>
	/// The map is loaded again after the deletes because ProcessPPCDelete removes pairs from the
	/// table but not from syncBuddiesList. Without the reload, stale pairs could mark incoming
	/// buddies as updates.
	/// </summary>
	public void ProcessBuddies(XmlNode xmlDiveLogNode, DateTime syncDate, SyncResults results) {

		//load the buddies map
		LoadBuddiesMap();

		//process deletes from the ppc
		ProcessPPCDelete(xmlDiveLogNode, results);

		//reload the buddies map
		LoadBuddiesMap();

		//load the ppc buddies
		LoadPPCBuddies(xmlDiveLogNode);

		//load the desktop buddies
		LoadDesktopBuddies(syncDate);
	}

	private void ProcessPPCDelete(XmlNode xmlDiveLogNode, SyncResults results) {

		// Only delete entries whose type text is exactly "Buddy" are handled. A missing deletes
		// node makes this line throw, since nothing here catches.
		XmlNode delNode = xmlDiveLogNode.SelectSingleNode("deletes");
		XmlNodeList delList = delNode.SelectNodes("delete");

		// Iterate through map
		XmlNode xnType;
		XmlNode xnID;
		int ppcId;
		int deskId;
		string xqstr;
		
		foreach (XmlNode xnInfo in delList) {
			xnType = xnInfo.SelectSingleNode("type");

			//check if this is a buddy
			if (xnType.InnerText == "Buddy") {
				xnID = xnInfo.SelectSingleNode("id");

				//delete the buddy
				ppcId = Int32.Parse(xnID.InnerText);
				deskId = GetDesktopId(ppcId);

				// A Pocket PC id with no mapping gives -1 and is skipped without a result entry.
				// Otherwise both the buddy row and its map row are removed.
				if (deskId != -1) {
					xqstr = "DELETE FROM BuddyList_tab WHERE id="+deskId;
					Connection.RunStatement(xqstr);

					//log result
					results.AddResult(true, ppcId, "BuddyID:"+ppcId+" DesktopID:"+deskId, "Buddy", "Delete", "Upload");

					//delete from synchronization table
					xqstr = "DELETE FROM SynchronizeBuddies_tab WHERE Desktop="+deskId;
					Connection.RunStatement(xqstr);
				}
			}
		}
	}

	/// <summary>
	/// Clears and refills syncBuddiesList from the table. On a database error it logs the error and
	/// keeps whatever rows were read before the failure.
	/// </summary>
	private void LoadBuddiesMap() {
		//clear the known arylists
		syncBuddiesList.Clear();

		//create a new connection to the database
		OleDbConnection conn = new OleDbConnection(Connection.logConnection);

		int ppcid;
		int deskid;
		SynchronizeMap map;

		try {
			conn.Open();
			String xqstr = "SELECT Desktop, PocketPC FROM SynchronizeBuddies_tab";

			OleDbCommand cmd = new OleDbCommand(xqstr, conn);

			OleDbDataReader reader = cmd.ExecuteReader();

			while (reader.Read()) {
				// The query returns Desktop first and PocketPC second, while the SynchronizeMap
				// constructor takes the Pocket PC id first.
				deskid = reader.GetInt32(0);
				ppcid = reader.GetInt32(1);

				map = new SynchronizeMap(ppcid,deskid);
				syncBuddiesList.Add(map);
			}

			reader.Close();
			reader = null;
			cmd = null;

		} catch (Exception e) {
			Log.LogEntry("Exception:"+ e.Message, "SyncBuddies", "LoadBuddiesMap");
			Console.WriteLine("Error: {0}", e.ToString());
		} finally {
			conn.Close();
		}
	}

	private void LoadPPCBuddies(XmlNode xmlDiveLogNode) {
		XmlNode buddiesNode;
		XmlNodeList buddyList;
		XmlNode xnBuddy;
		XmlNode xnInfo;
		
		//extract the max_buddyid
		xnInfo = xmlDiveLogNode["max_buddyid"];
		// max_buddyid is where new Pocket PC ids start when desktop-only buddies are sent down in
		// ProcessData.
		ppcMaxBuddyId = Int32.Parse(xnInfo.InnerText);		

		buddiesNode = xmlDiveLogNode["buddies"];
		buddyList = buddiesNode.ChildNodes;

		Buddy buddy;

		// Each child of the buddies element is read by element name. A missing element or an
		// unparsable number or date throws out of this method.
		for (int i=0;i<buddyList.Count;i++) {

			buddy = new Buddy(-1, -1);
			xnBuddy = buddyList[i];

			xnInfo = xnBuddy["buddy_id"];
			buddy.ID = Int32.Parse(xnInfo.InnerText);

			xnInfo = xnBuddy["diver_id"];
			buddy.DiverId = Int32.Parse(xnInfo.InnerText);

			xnInfo = xnBuddy["first_name"];
			buddy.firstName = xnInfo.InnerText;

			xnInfo = xnBuddy["last_name"];
			buddy.lastName = xnInfo.InnerText;

			xnInfo = xnBuddy["organisation"];
			buddy.Organisation = xnInfo.InnerText;
			
			xnInfo = xnBuddy["qualification"];
			buddy.Qualification = xnInfo.InnerText;

			xnInfo = xnBuddy["membershipnumber"];
			buddy.MembershipNumber = xnInfo.InnerText;

			xnInfo = xnBuddy["lastupdated"];
			buddy.LastUpdated = DateTime.Parse(xnInfo.InnerText);

			// Pocket PC records are classified by their Pocket PC id, so the map must already
			// reflect this run's deletes.
			if (CheckPPCExists(buddy.ID)) {
				ppcBuddiesUpdated.Add(buddy);
			} else {
				ppcBuddiesNew.Add(buddy);
			}
		}
	}

	private bool CheckPPCExists(int Id) {
		bool found = false;

		int i = 0;

		SynchronizeMap map;

		while (!found && i < syncBuddiesList.Count) {
			
			map = (SynchronizeMap)syncBuddiesList[i];

			if (map.PocketPC == Id) {
				found = true;
			}

			i++;
		}

		return found;

	}

	/// <summary>
	/// Mirror of CheckPPCExists that matches on the desktop side of each pair.
	/// </summary>
	private bool CheckDesktopExists(int Id) {
		bool found = false;

		int i = 0;

		SynchronizeMap map;

		while (!found && i < syncBuddiesList.Count) {
			
			map = (SynchronizeMap)syncBuddiesList[i];

			if (map.Desktop == Id) {
				found = true;
			}

			i++;
		}

		return found;
	}

	private void LoadDesktopBuddies(DateTime syncDate) {

		//create a buddy
		Buddy buddy;

		//create the query string
		String xqstr;
		
		//create a new connection to the database
		OleDbConnection conn = new OleDbConnection(Connection.logConnection);

		try {
			//open the connection
			conn.Open();

			//load the max buddy id
			xqstr = "SELECT MAX(Id) FROM BuddyList_tab";

			OleDbCommand dcmd = new OleDbCommand(xqstr,conn);
			OleDbDataReader dread = dcmd.ExecuteReader();

			dread.Read();
			// The MAX query returns a single row, so one Read is enough before the value is taken.
			desktopMaxBuddyId = Connection.getInt(dread,0);

			//close reader
			dread.Close();

			//extract the updated buddies from the database
			xqstr = "SELECT Id, DiverId, FirstName, LastName, Type, Organisation, Qualification, MembershipNumber, LastUpdated " + 
				"FROM BuddyList_tab WHERE LastUpdated > #"+Connection.DateString(syncDate)+"#";
			
			dcmd = new OleDbCommand(xqstr, conn);

			dread = dcmd.ExecuteReader();

			while (dread.Read()) {
				buddy = new Buddy(-1,-1);

				buddy.ID = dread.GetInt32(0);
				buddy.DiverId = dread.GetInt32(1);
				buddy.firstName = dread.GetString(2);
				buddy.lastName =  dread.GetString(3);
				buddy.Type = dread.GetString(4);
				buddy.Organisation = dread.GetString(5);
				buddy.Qualification = dread.GetString(6);
				buddy.MembershipNumber = dread.GetString(7);
				buddy.LastUpdated = Connection.getDate(dread, 8);
				
				// Desktop rows are classified by desktop id. A row edited on the desktop before it
				// was ever mapped therefore counts as new.
				if (CheckDesktopExists(buddy.ID)) {
					desktopBuddiesUpdated.Add(buddy);
				} else {
					desktopBuddiesNew.Add(buddy);
				}

				buddy = null;
			}

			dread.Close();

		} catch (Exception e) {
			Log.LogEntry("Exception:"+ e.Message, "SyncBuddies", "LoadDesktopBuddies");
			Console.WriteLine("Error: {0}", e.ToString());
		} finally {
			conn.Close();
		}

	}

	/// <summary>
	/// Runs four passes in this order: Pocket PC new records into the database, desktop new records
	/// into XML, Pocket PC updates with conflict checks, and leftover desktop updates into XML. The
	/// third pass must precede the fourth, because it removes the desktop records it has already
	/// handled.
	/// </summary>
	public void ProcessData(SyncDiver diverSync, XmlDocument xDoc, XmlNode xRoot, SyncResults results) {
		//update the PPC

		for (int i=0; i<ppcBuddiesNew.Count; i++) {
			Buddy buddy = (Buddy)ppcBuddiesNew[i];

			//get the next desktop id
			this.desktopMaxBuddyId++;

			//save the PPC id
			int ppcId = buddy.ID;

			//set the buddy desktop id
			buddy.ID = desktopMaxBuddyId;

			//convert the divers inside the buddy to the desktop database;
			int ppcDiverId = buddy.DiverId;

			// The buddy's diver reference is translated to the desktop diver id through the diver
			// map before saving.
			buddy.DiverId = diverSync.GetDesktopId(ppcDiverId);

			//save the buddy to the database
			if (buddy.SaveToDatabase(true)) {
				results.AddResult(true, ppcId, "PPCID:"+ppcId+" DesktopID:"+buddy.ID, "Buddy", "Insert", "Download");
			} else {
				results.AddResult(false, ppcId, "PPCID:"+ppcId+" DesktopID:"+buddy.ID, "Buddy", "Insert", "Download");
			}

			//save the synchronize map entry
			AddSyncEntry(ppcId, desktopMaxBuddyId);
			
		}

		//process the records new from the deskto database
		XmlNode xnBuddies;

		// Builds a buddies element with new and update children under xRoot.
		xnBuddies = xDoc.CreateNode(XmlNodeType.Element, "buddies", null);
		xRoot.AppendChild(xnBuddies);
		XmlNode xnNew;
		XmlNode xnUpdate;

		xnNew = xDoc.CreateNode(XmlNodeType.Element, "new", null);
		xnBuddies.AppendChild(xnNew);

		for (int i=0; i<desktopBuddiesNew.Count; i++) {
			//get the next free id on the pocket pc
			ppcMaxBuddyId++;

			Buddy buddy = (Buddy)desktopBuddiesNew[i];

			//save the desktop id
			int desktopId = buddy.ID;

			//convert the buddy diver to the pocket pc database
			int desktopDiverId = buddy.DiverId;

			buddy.ID = ppcMaxBuddyId;
			buddy.DiverId = diverSync.GetPocketPCId(desktopDiverId);

			if (buddy.SaveToXML(ppcMaxBuddyId, xDoc, xnNew)) {
				results.AddResult(true, desktopId, "PPCID:"+ppcMaxBuddyId+" DesktopID:"+desktopId, "Buddy", "Insert", "Upload");
			} else {
				results.AddResult(false, desktopId, "PPCID:"+ppcMaxBuddyId+" DesktopID:"+desktopId, "Buddy", "Insert", "Upload");
			}

			AddSyncEntry(ppcMaxBuddyId, desktopId);
			
		}

		xnUpdate = xDoc.CreateNode(XmlNodeType.Element, "update", null);
		xnBuddies.AppendChild(xnUpdate);

		// When a desktop update for the same buddy exists, the newer LastUpdated wins and a tie
		// goes to the desktop. For example, a Pocket PC change at 10:00 against a desktop change
		// at 09:00 is saved to the database.
		for (int i=0; i<ppcBuddiesUpdated.Count ; i++) {
			Buddy buddy = (Buddy)ppcBuddiesUpdated[i];

			int ppcId = buddy.ID;
			int ppcDiverId = buddy.DiverId;
			
			
			int desktopId = GetDesktopId(ppcId);
			int desktopDiverId = diverSync.GetDesktopId(ppcDiverId);
			
			Buddy matchDesk = FindUpdatedDesktop(desktopId);

			if (matchDesk == null) {
				//save Pocket PC as the desktop version
				buddy.ID = desktopId;
				buddy.DiverId = desktopDiverId;

				if (buddy.SaveToDatabase(false)) {
					results.AddResult(true, ppcId, "PPCID:"+ppcId+" DesktopID:"+desktopId, "Buddy", "Update", "Download");
				} else {
					results.AddResult(false, ppcId, "PPCID:"+ppcId+" DesktopID:"+desktopId, "Buddy", "Update", "Download");
				}
				
			} else {
				if (buddy.LastUpdated > matchDesk.LastUpdated) {
					//save Pocket PC as the desktop version
					buddy.ID = desktopId;
					buddy.DiverId = desktopDiverId;
					if (buddy.SaveToDatabase(false)) {
						results.AddResult(true, ppcId, "PPCID:"+ppcId+" DesktopID:"+desktopId, "Buddy", "Update", "Download");
					} else {
						results.AddResult(false, ppcId, "PPCID:"+ppcId+" DesktopID:"+desktopId, "Buddy", "Update", "Download");
					}
				} else {
					//save desktop version as the Pocket PC version
					matchDesk.DiverId = ppcDiverId;
					if (matchDesk.SaveToXML(ppcId, xDoc, xnUpdate)) {
						results.AddResult(true, desktopId, "PPCID:"+ppcId+" DesktopID:"+desktopId, "Buddy", "Update", "Upload");
											
					} else {
						results.AddResult(false, desktopId, "PPCID:"+ppcId+" DesktopID:"+desktopId, "Buddy", "Update", "Upload");
					}
					
				}
				
				//remove from desktopBuddiesUpdated
				desktopBuddiesUpdated.Remove(matchDesk);
			}
		}

		// These desktop updates had no matching Pocket PC update. They are written to XML without
		// a result entry.
		for (int i=0; i<desktopBuddiesUpdated.Count ; i++) {
			//save the desktop version to the ppc
			
			Buddy buddy = (Buddy)desktopBuddiesUpdated[i];

			int desktopId = buddy.ID;
			int ppcId = GetPocketPCId(desktopId);

			int desktopDiverId = buddy.DiverId;
			int ppcDiverId = diverSync.GetPocketPCId(desktopDiverId);

			buddy.DiverId = ppcDiverId;

			//add the buddy to the xml file
			buddy.SaveToXML(ppcId, xDoc, xnUpdate);			
		}
	}

	/// <summary>
	/// Returns null when no updated desktop buddy has this id, which ProcessData treats as no
	/// conflict.
	/// </summary>
	private Buddy FindUpdatedDesktop(int DesktopId) {
		
		//create counter
		int i = 0;
		bool found = false;

		Buddy buddy;

		Buddy foundMatch = null;

		while (!found && i < desktopBuddiesUpdated.Count) {
			buddy = (Buddy)desktopBuddiesUpdated[i];

			if (buddy.ID == DesktopId) {
				foundMatch = buddy;
				found = true;
			}

			i++;
		}

		return foundMatch;
	}
	

	/// <summary>
	/// Adds the pair both to memory and to the table, so lookups later in the same run can see it.
	/// The in-memory entry stays even if the insert fails.
	/// </summary>
	private void AddSyncEntry(int ppcId, int desktopId) {
		
		//add a new entry into the array list
		SynchronizeMap map = new SynchronizeMap(ppcId, desktopId);

		syncBuddiesList.Add(map);

		//add a new entry to the database
		string xqstr;
		OleDbConnection conn = new OleDbConnection(Connection.logConnection);

		try {
			conn.Open();
			
			// Column order is desktop id, Pocket PC id, then the current time as a quoted string.
			xqstr = "INSERT INTO SynchronizeBuddies_tab VALUES("+desktopId.ToString()+","+ppcId.ToString()+", '"+Connection.DateString(DateTime.Now)+"')";
			
			OleDbCommand cmd = new OleDbCommand(xqstr, conn);
			cmd.ExecuteNonQuery();

		} catch (Exception e) {
			Log.LogEntry("Exception:"+ e.Message, "SyncBuddies", "AddSyncEntry");
			Console.WriteLine("Error: {0}", e.ToString());
		} finally {
			conn.Close();
		}
	}

	/// <summary>
	/// Returns -1 when the Pocket PC id has no pair. Callers check for that value before acting.
	/// </summary>
	public int GetDesktopId(int PPCId) {
		
		int i = 0;
		bool found = false;
		SynchronizeMap map = null;
		int id = -1;

		while (!found && i < syncBuddiesList.Count) {
	
			map = (SynchronizeMap)syncBuddiesList[i];

			if (map.PocketPC == PPCId) {
				found = true;
				id = map.Desktop;
			}

			i++;
		}

		return id;
	}

	/// <summary>
	/// Mirror of GetDesktopId, returning -1 when the desktop id has no pair.
	/// </summary>
	public int GetPocketPCId(int DesktopId) {
		
		int i = 0;
		bool found = false;
		SynchronizeMap map = null;
		int id = -1;

		while (!found && i < syncBuddiesList.Count) {
			
			map = (SynchronizeMap)syncBuddiesList[i];

			if (map.Desktop == DesktopId) {
				found = true;
				id = map.PocketPC;
			}

			i++;
		}

		return id;
	}
}
}
