/*
 * Drives desktop-side synchronisation with the PocketPC in both directions through one shared set
 * of per-table sync objects. SyncData writes an outgoing desktop.xml in the data directory's sync
 * folder. Its deletes section, built from Delete_tab, comes first, followed by each table's
 * records, with parent syncs passed to the tables that depend on them. ProcessPocketPC reads an
 * incoming divelog file and applies each table against the last-sync time stored in the registry.
 * Both directions add their outcomes to the same SyncResults until ResetResults replaces it.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Text;
using Microsoft.Win32;

namespace Selmerix.DiveAssistant
{
	public class DesktopSync
	{
		
		private SyncDiver diverSync;
		private SyncEmergency emergencySync;
		private SyncBuddies buddySync;
		private SyncDecoStops decostopSync;
		private SyncDiveKit divekitSync;
		private SyncDiveKitServiceHistory serviceHistorySync;
		private SyncDiveOrganisations organisationsSync;
		private SyncDiveQualifications diveQualificationsSync;
		private SyncDiverQualifications diverQualificationsSync;
		private SyncDives diveSync;
		private SyncGasMixes gasmixSync;
		private SyncLocations locationsSync;
		private SyncDiveSites divesitesSync;
		private SyncWeight weightSync;
		private SyncOperator operatorSync;
		private SyncGPS gpsSync;
		private SyncKitDive kitDiveSync;

		/// <summary>
		/// Accumulates across SyncData and ProcessPocketPC calls; only ResetResults starts a fresh
		/// one.
		/// </summary>
		protected SyncResults results;
		public SyncResults Results
		{
			get {return results;}
		}

		public void ResetResults()
		{
			results = new SyncResults();
		}
		
		public DesktopSync()
		{
			this.results = new SyncResults();

			diverSync = new SyncDiver();
			emergencySync = new SyncEmergency();
			buddySync = new SyncBuddies();
			decostopSync= new SyncDecoStops();
			divekitSync = new SyncDiveKit();
			serviceHistorySync= new SyncDiveKitServiceHistory();
			organisationsSync = new SyncDiveOrganisations();
			diveQualificationsSync= new SyncDiveQualifications();
			diverQualificationsSync = new SyncDiverQualifications();
			diveSync= new SyncDives();
			gasmixSync= new SyncGasMixes();

			locationsSync= new SyncLocations();
			divesitesSync= new SyncDiveSites();
			weightSync = new SyncWeight();
			operatorSync = new SyncOperator();
			gpsSync = new SyncGPS();
			kitDiveSync = new SyncKitDive();

		}

		/// <summary>
		/// Reads LastSynchronized from the HKLM key. A missing key or value, or text that
		/// DateTime.Parse rejects, ends in the catch, which falls back to a fixed early date.
		/// </summary>
		private DateTime getLastSynced()
		{
			DateTime lastSynced;
			try
			{
				RegistryKey regSubKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Selmerix\\Dive Assistant", true);
				lastSynced = DateTime.Parse(regSubKey.GetValue("LastSynchronized").ToString());
			}
			catch (Exception)
			{
				lastSynced = new DateTime(2000,1,1,0,0,0);
			}
	
			return lastSynced;
		}

		public void SyncData(string filename, bool syncProfile)
		{

			string file = formMain.DataDirectory + "\\sync\\desktop.xml";
			XmlDocument doc = new XmlDocument();
			XmlNode root = doc.CreateNode(XmlNodeType.Element,
				"divelog", null);

			doc.AppendChild(root);

			// Writes the deletes section before any table section.
			loadDeleteXML(doc, root, this.results);

			// Order matters here: each sync receives the sync object of its parent table, which
			// has already run. For example, divesites gets locations, and kit-dive links get both
			// dives and kit.
			diverSync.ProcessData(doc, root, this.results);
			emergencySync.ProcessData(diverSync, doc, root, this.results);
			buddySync.ProcessData(diverSync, doc, root, this.results);
			locationsSync.ProcessData(diverSync, doc, root, this.results);
			divesitesSync.ProcessData(locationsSync, doc, root, this.results);
			diverQualificationsSync.ProcessData(diverSync, doc, root, this.results);
			divekitSync.ProcessData(diverSync, doc, root, this.results);
			serviceHistorySync.ProcessData(divekitSync, doc, root, this.results);
			diveSync.ProcessData(diverSync, doc, root, this.results);
			decostopSync.ProcessData(diveSync, doc, root,this.results);
			kitDiveSync.ProcessData(diveSync, divekitSync, doc, root,this.results);
			gasmixSync.ProcessData(diveSync, doc, root,this.results);
			weightSync.ProcessData(diverSync, doc, root,this.results);
			operatorSync.ProcessData(diverSync, doc, root,this.results);
			gpsSync.ProcessData(diveSync, doc, root,this.results);
			
			// The whole document is built in memory and written as UTF-8 only at the end,
			// replacing any existing desktop.xml.
			XmlTextWriter xWriter = new XmlTextWriter(file,Encoding.UTF8);
			doc.Save(xWriter);
			xWriter.Close();
			doc = null;

		}

		/* load deletes from database and add them to the xml file */
		private bool loadDeleteXML(XmlDocument xDoc, XmlNode xRoot, SyncResults results)
		{

			bool result = true;
			int id;
			string recordType;

			OleDbConnection conn = null;
			OleDbDataReader reader = null;
			
			string statement = "SELECT Type, ID FROM Delete_tab";

			// The deletes element is appended even when Delete_tab is empty or the query fails, so
			// the file always contains it.
			XmlNode xParent = xDoc.CreateNode(XmlNodeType.Element, "deletes", null);
			xRoot.AppendChild(xParent);

			try
			{

				conn = new OleDbConnection(Connection.logConnection);
				conn.Open();

				// Find all the records to delete from the Delete_tab table
				OleDbCommand cmd = new OleDbCommand(statement, conn);

				reader = cmd.ExecuteReader();

				// Each row becomes a delete element holding type and id children, and is recorded
				// in results as a successful upload delete.
				while (reader.Read())
				{
					// Create a delete record

					XmlNode xRecord = xDoc.CreateNode(XmlNodeType.Element, "delete", null);
					xParent.AppendChild(xRecord);

					recordType = Connection.getString(reader, 0);

					XmlNode xTmp = xDoc.CreateNode(XmlNodeType.Element, "type", null);
					xTmp.InnerText = recordType;

					xRecord.AppendChild(xTmp);

					id = Connection.getInt(reader, 1);

					xTmp = xDoc.CreateNode(XmlNodeType.Element, "id", null);
					xTmp.InnerText = id.ToString();

					xRecord.AppendChild(xTmp);

					results.AddResult(true, id, recordType + "ID: " + id, recordType, "Delete", "Upload");
				}

			}
			catch (Exception e)
			{
				// Failures are logged and reported through the return value; delete records
				// already appended stay in the document.
				Log.LogEntry("Exception:" + e.Message, "DesktopSync", "loadDeleteXML");
				result = false;

			}
			finally
			{
				if (reader != null)
					reader.Close();
				if (conn != null)
					conn.Close();
			}


			return result;
		}

		/// <summary>
		/// loadDeleteXML only reads Delete_tab, so queued deletes stay and are exported on every
		/// SyncData until this empties the table.
		/// </summary>
		public void ClearDelete()
		{

			// Clear out the Delete_tab table
			string statement = "DELETE FROM Delete_tab";

			Connection.RunStatement(statement);
		}


		public void ProcessPocketPC(string filename, bool syncProfile)
		{
			XmlDocument doc = new XmlDocument();
			XmlNode root;
			// Read once so that every table below compares against the same last-sync time.
			DateTime lastSynced = getLastSynced();

			doc.Load(filename);

			// Expects the same divelog root element that SyncData writes.
			root = doc["divelog"];

			diverSync.ProcessDivers(root, lastSynced, this.results);
			emergencySync.ProcessEmergency(root, lastSynced, this.results);
			buddySync.ProcessBuddies(root, lastSynced, this.results);
			locationsSync.ProcessLocations(root, lastSynced, this.results);
			divesitesSync.ProcessDiveSites(root, lastSynced, this.results);
			diverQualificationsSync.ProcessQualifications(root, lastSynced, this.results);
			divekitSync.ProcessDiveKit(root, lastSynced, this.results);
			serviceHistorySync.ProcessDiveKitHistory(root, lastSynced, this.results);
			diveSync.ProcessDives(root, lastSynced, this.results);
			decostopSync.ProcessDecoStops(root, lastSynced, this.results);
			gasmixSync.ProcessGasMixes(root, lastSynced, this.results);
			weightSync.ProcessWeights(root, lastSynced, this.results);
			operatorSync.ProcessOperators(root, lastSynced, this.results);
			gpsSync.ProcessGPS(root, lastSynced, this.results);
			// Kit-dive links are processed last and take diveSync, after both dives and kit have
			// been handled.
			kitDiveSync.ProcessKitDives(diveSync, root, lastSynced, this.results);

		}

	}
}
