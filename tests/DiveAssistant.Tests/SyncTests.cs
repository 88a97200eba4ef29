using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using Selmerix.DiveAssistant;
using Xunit;

namespace DiveAssistant.Tests
{
	public class SyncTests
	{
		static SyncTests()
		{
			// A static constructor runs before any test in this class. Pointing MONO_REGISTRY_PATH
			// at a temp folder keeps the Registry writes out of the user's registry under Mono.
			if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
				Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "da-test-registry"));
		}

		/// <summary>
		/// A fresh data folder, last exchanged at noon on 1 June 2010.
		/// </summary>
		private static string NewData()
		{
			string dir = TestData.NewDataFolder();
			// Records with a LastUpdated after this stamp count as changed since the last
			// exchange. The tests' dates fall in the days after it.
			Registry.LocalMachine.CreateSubKey("SOFTWARE\\Selmerix\\Dive Assistant").SetValue("LastSynchronized", "2010-06-01 12:00:00");
			return dir;
		}

		/// <summary>
		/// A handheld export with every list the desktop reads, holding the given records (the
		/// inner XML of divelog, whose lists go before the empty ones of the same name) and maxima.
		/// </summary>
		private static string PocketPCXml(string records)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<divelog>" + records + "</divelog>");
			string[] lists = { "deletes", "divers", "emergencies", "buddies", "locations", "divesites", "qualifications", "divekit",
				"kitservices", "dives", "decostops", "mixes", "weightings", "operators", "gps", "kitdives" };
			string[] maxima = { "diver", "emergency", "buddy", "location", "divesite", "qualification", "divekit", "kitservice",
				"dive", "decostop", "mix", "weighting", "operator", "gps" };
			foreach (string list in lists)
				if (doc.DocumentElement[list] == null)
					doc.DocumentElement.AppendChild(doc.CreateElement(list));
			// Every max id is 20, so records the desktop sends as new are numbered from 21.
			foreach (string max in maxima)
				if (doc.DocumentElement["max_" + max + "id"] == null)
					doc.DocumentElement.AppendChild(doc.CreateElement("max_" + max + "id")).InnerText = "20";
			return doc.OuterXml;
		}

		/// <summary>
		/// Runs the merge as formSync does on the given handheld export; returns desktop.xml.
		/// </summary>
		private static XmlDocument Exchange(string records)
		{
			string file = Path.Combine(formMain.DataDirectory, "sync", "pocketpc.xml");
			File.WriteAllText(file, PocketPCXml(records));
			DesktopSync sync = new DesktopSync();
			// ProcessPocketPC runs before SyncData, in the same order as in formSync.
			sync.ProcessPocketPC(file, true);
			sync.SyncData(file, true);
			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(formMain.DataDirectory, "sync", "desktop.xml"));
			return doc;
		}

		/// <summary>
		/// A handheld dive, in Blue Hole, with every element the desktop reads; the rest are 0.
		/// </summary>
		private static string Dive(int id, int diverId, int diveNo, string updated)
		{
			string xml = "<dive><id>" + id + "</id><diver_id>" + diverId + "</diver_id><dive_no>" + diveNo + "</dive_no><location>Blue Hole</location>";
			// Every field is present, with 0 as its value, so reading the dive finds no element
			// missing.
			foreach (string name in ("dive_date site surface_interval_hours surface_interval_minutes pressure_group_in pressure_group_out depth safety_stop " +
				"time_bottom_hours time_bottom_minutes time_in_hours time_in_minutes time_out_hours time_out_minutes exposure_swim_suit exposure_shorty " +
				"exposure_wetsuit exposure_semi_drysuit exposure_drysuit exposure_gloves exposure_boots exposure_hood conditions_fresh conditions_salt " +
				"conditions_shore conditions_boat conditions_waves conditions_current conditions_surf conditions_surge pressure_start pressure_end tank_size " +
				"temperature_air temperature_surface temperature_bottom visibility weight operator operator_rating dive_buddy verifier_buddy " +
				"verifier_dive_master verifier_instructor comment dive_rating rnt abt tbt dive_type unit dive_profile weather signature locked").Split(' '))
				xml += "<" + name + ">0</" + name + ">";
			return xml + "<lastupdated>" + updated + "</lastupdated></dive>";
		}

		/// <summary>
		/// A handheld folder with the given status and export, named by the stand-in's variable.
		/// </summary>
		private static string Handheld(string status, string records)
		{
			string dir = Path.Combine(formMain.DataDirectory, "handheld");
			Directory.CreateDirectory(Path.Combine(dir, "sync"));
			File.WriteAllText(Path.Combine(dir, "sync", "pocketpc.xml"), PocketPCXml(records));
			// registry.txt holds the device's registry key. The dialog writes Desktop Status back
			// into the same file.
			File.WriteAllText(Path.Combine(dir, "registry.txt"), "[SOFTWARE\\Selmerix\\Dive Assistant]\nApp Path=\\\nPocketPC Status=" + status + "\n");
			Environment.SetEnvironmentVariable("DIVEASSISTANT_HANDHELD", dir);
			return dir;
		}

		private static void SetStatus(string dir, string status)
		{
			string file = Path.Combine(dir, "registry.txt");
			// ".*" stops at the end of the line, so only the status line is replaced and the lines
			// after it stay.
			File.WriteAllText(file, Regex.Replace(File.ReadAllText(file), "PocketPC Status=.*", "PocketPC Status=" + status));
		}

		private static string DeviceRegistry(string dir)
		{
			return File.ReadAllText(Path.Combine(dir, "registry.txt"));
		}

		/// <summary>
		/// Lets the dialog's timer tick for a little over two seconds.
		/// </summary>
		private static void Wait()
		{
			// 25 × 100 ms = 2.5 s. DoEvents lets the WinForms timer tick on this thread.
			for (int i = 0; i < 25; i++)
			{
				Application.DoEvents();
				Thread.Sleep(100);
			}
		}

		private static Control Find(Form form, string name)
		{
			// Searches nested controls. A name that is not found throws.
			return form.Controls.Find(name, true)[0];
		}

		[Fact]
		public void TheDialogExchangesWithTheHandheldAndShowsTheSummary()
		{
			NewData();
			// Dive 1 is updated after the stamp, so it goes out as new. A DecoStop 4 delete is
			// queued, and diver 1 is paired with handheld diver 1.
			TestData.Log("INSERT INTO Dives_tab (Id, DiverId, DiveNo, LastUpdated) VALUES (1, 1, 5, '2010-06-02 08:00:00');" +
				"INSERT INTO Delete_tab VALUES ('DecoStop', 4);INSERT INTO SynchronizeDiver_tab VALUES (1, 1, '');");
			string dir = Handheld("2", "<dives>" + Dive(3, 1, 6, "2010-06-03 10:00:00") + "</dives>");
			formMain.LoadData();

			using (formSync form = new formSync(new OpenNETCF.Desktop.Communication.RAPI(), null))
			{
				form.Show();
				Assert.Contains("Desktop Status=4", DeviceRegistry(dir));
				XmlDocument sent = new XmlDocument();
				sent.Load(Path.Combine(dir, "sync", "desktop.xml"));
				Assert.Equal("5", sent.SelectSingleNode("/divelog/dives/new/dive/dive_no").InnerText);
				Assert.Equal("4", sent.SelectSingleNode("/divelog/deletes/delete/id").InnerText);
				// Handheld dive 3 is stored as desktop Id 2, after the existing dive 1.
				Assert.Equal("Blue Hole", TestData.Scalar("SELECT Location FROM Dives_tab WHERE Id=2"));

				// The desktop's file is already out, so idle now ends the exchange: queued deletes
				// are cleared and both dives are loaded.
				SetStatus(dir, "0");
				Wait();
				Assert.Equal("Synchronization complete", Find(form, "labelSyncDescription").Text);
				Assert.Contains("Desktop Status=0", DeviceRegistry(dir));
				Assert.Equal(0L, TestData.Scalar("SELECT COUNT(*) FROM Delete_tab"));
				Assert.Equal(2, formMain.dives.Count);
				((Button)Find(form, "buttonSummary")).PerformClick();
				ListView summary = (ListView)Find(form, "listViewSummary");
				// The install's diver, made after the last exchange, goes up with the dive.
				Assert.Equal("Diver", summary.Items[1].Text);
				Assert.Equal("1/0", summary.Items[1].SubItems[1].Text);
				Assert.Equal("Dive", summary.Items[2].Text);
				Assert.Equal("1/1", summary.Items[2].SubItems[1].Text);
				Assert.Equal(4, ((ListView)Find(form, "listViewDetails")).Items.Count);
			}
		}

		[Fact]
		public void TheDialogFollowsTheHandheldsStatus()
		{
			NewData();
			string dir = Handheld("0", "");
			using (formSync form = new formSync(new OpenNETCF.Desktop.Communication.RAPI(), null))
			{
				// Idle is not taken for done before the desktop has sent its file.
				form.Show();
				Wait();
				Assert.False(Find(form, "buttonSummary").Visible);
				SetStatus(dir, "1");
				Wait();
				Assert.Equal("Pocket PC is processing data", Find(form, "labelSyncDescription").Text);
				Assert.False(File.Exists(Path.Combine(dir, "sync", "desktop.xml")));
				SetStatus(dir, "-1");
				Wait();
				Assert.Equal("Synchronization failed on the Pocket PC", Find(form, "labelSyncDescription").Text);
				Assert.Equal("Close", Find(form, "buttonSyncCancel").Text);
				Assert.Contains("Desktop Status=0", DeviceRegistry(dir));
			}

			// Closed mid-exchange, the dialog tells the handheld that the desktop cancelled.
			SetStatus(dir, "1");
			using (formSync form = new formSync(new OpenNETCF.Desktop.Communication.RAPI(), null))
			{
				form.Show();
				form.Close();
			}
			Assert.Contains("Desktop Status=-2", DeviceRegistry(dir));

			// The handheld gone mid-exchange ends it, and the dialog still closes.
			using (formSync form = new formSync(new OpenNETCF.Desktop.Communication.RAPI(), null))
			{
				form.Show();
				Directory.Delete(dir, true);
				Dialogs.Answer(Wait);
				Assert.Equal("Close", Find(form, "buttonSyncCancel").Text);
				Dialogs.Answer(((Button)Find(form, "buttonSyncCancel")).PerformClick, "Yes");
				Assert.True(form.IsDisposed);
			}

			// A handheld without the program's registry key can't be reached.
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "registry.txt"), "");
			using (formSync form = new formSync(new OpenNETCF.Desktop.Communication.RAPI(), null))
			{
				form.Show();
				Assert.Equal("Could not connect to the Pocket PC. Click Close to exit.", Find(form, "labelSyncDescription").Text);
				Assert.Equal("Close", Find(form, "buttonSyncCancel").Text);
			}

			Directory.Delete(dir, true);
			using (formSync form = new formSync(new OpenNETCF.Desktop.Communication.RAPI(), null))
			{
				form.Show();
				Assert.Equal("Pocket PC not present. Click Close to exit.", Find(form, "labelSyncDescription").Text);
				Assert.Equal("Close", Find(form, "buttonSyncCancel").Text);
			}
		}

		[Fact]
		public void NewRecordsTakeTheParentIdsOfTheOtherSide()
		{
			// A first exchange: never synchronised, the desktop's own diver not yet on the handheld.
			NewData();
			// Removing the stamp makes this a first exchange. false stops DeleteValue from
			// throwing if the value is missing.
			Registry.LocalMachine.CreateSubKey("SOFTWARE\\Selmerix\\Dive Assistant").DeleteValue("LastSynchronized", false);
			TestData.Log("INSERT INTO Dives_tab (Id, DiverId, DiveNo, LastUpdated) VALUES (4, 1, 12, '2010-06-02 08:00:00');");

			XmlDocument desktop = Exchange(
				"<divers><diver><id>7</id><first_name>Ann</first_name><last_name>Lee</last_name><unit>metric</unit><default_table></default_table>" +
				"<gas>0</gas><deco>0</deco><support_lock>0</support_lock><auto_calc>0</auto_calc><lastupdated>2010-06-03 09:00:00</lastupdated></diver></divers>" +
				"<dives>" + Dive(9, 7, 1, "2010-06-03 10:00:00") + "</dives>" +
				"<decostops><decostop><id>2</id><dive_id>9</dive_id><depth>5</depth><time>3</time><lastupdated>2010-06-03 10:00:00</lastupdated></decostop></decostops>");

			// The handheld's new diver, dive and stop hang together under desktop ids.
			Assert.Equal("Ann", TestData.Scalar("SELECT FirstName FROM Divers_tab WHERE Id=2"));
			// Desktop diver 1 and dive 4 already exist, so Ann becomes diver 2, her dive becomes
			// 5, and the stop points at dive 5.
			Assert.Equal(2L, TestData.Scalar("SELECT DiverId FROM Dives_tab WHERE Location='Blue Hole'"));
			Assert.Equal(5L, TestData.Scalar("SELECT DiveId FROM DecoStops_tab WHERE Time=3"));
			// The desktop's diver and dive go out under the next handheld ids, the dive with its diver's.
			Assert.Equal("New", desktop.SelectSingleNode("/divelog/divers/new/diver[id=21]/first_name").InnerText);
			XmlNode sent = desktop.SelectSingleNode("/divelog/dives/new/dive");
			Assert.Equal("21", sent["id"].InnerText);
			Assert.Equal("21", sent["diver_id"].InnerText);
			Assert.Equal("12", sent["dive_no"].InnerText);
			// Only the desktop's own dive goes out, not the one just received.
			Assert.Equal(1, desktop.SelectNodes("/divelog/dives/new/dive").Count);
		}

		[Fact]
		public void BothSidesChangedTheLaterChangeWinsAndATieGoesToTheDesktop()
		{
			NewData();
			// The three pairs differ in time: the handheld's A is one second later, B one hour
			// earlier, and C the same second.
			TestData.Log("INSERT INTO SynchronizeDiver_tab VALUES (1, 1, '');INSERT INTO SynchronizeOperator_tab VALUES (1, 11, '');" +
				"INSERT INTO SynchronizeOperator_tab VALUES (2, 12, '');INSERT INTO SynchronizeOperator_tab VALUES (3, 13, '');" +
				"INSERT INTO Operators_tab VALUES (1, 1, 'Desk A', '2010-06-05 10:00:00');INSERT INTO Operators_tab VALUES (2, 1, 'Desk B', '2010-06-05 10:00:00');" +
				"INSERT INTO Operators_tab VALUES (3, 1, 'Desk C', '2010-06-05 10:00:00');");

			XmlDocument desktop = Exchange("<operators>" +
				"<operator><id>11</id><diver_id>1</diver_id><name>PPC A</name><lastupdated>2010-06-05 10:00:01</lastupdated></operator>" +
				"<operator><id>12</id><diver_id>1</diver_id><name>PPC B</name><lastupdated>2010-06-05 09:00:00</lastupdated></operator>" +
				"<operator><id>13</id><diver_id>1</diver_id><name>PPC C</name><lastupdated>2010-06-05 10:00:00</lastupdated></operator></operators>");

			// A takes the handheld's name. B and the tie C keep the desktop's name.
			Assert.Equal("PPC A", TestData.Scalar("SELECT Name FROM Operators_tab WHERE Id=1"));
			Assert.Equal("Desk B", TestData.Scalar("SELECT Name FROM Operators_tab WHERE Id=2"));
			Assert.Equal("Desk C", TestData.Scalar("SELECT Name FROM Operators_tab WHERE Id=3"));
			// B and C go back as updates under handheld ids 12 and 13.
			XmlNodeList sent = desktop.SelectNodes("/divelog/operators/update/operator");
			Assert.Equal(2, sent.Count);
			Assert.Equal("12", sent[0]["id"].InnerText);
			Assert.Equal("Desk B", sent[0]["name"].InnerText);
			Assert.Equal("13", sent[1]["id"].InnerText);
		}

		[Fact]
		public void DeletesAreCarriedOutBothWays()
		{
			NewData();
			TestData.Log("INSERT INTO Dives_tab (Id, DiverId, DiveNo) VALUES (4, 1, 12);INSERT INTO SynchronizeDives_tab VALUES (4, 8, '');" +
				"INSERT INTO DecoStops_tab VALUES (6, 1, 3, 3, '2000-01-01 00:00:00');INSERT INTO SynchronizeDecoStops_tab VALUES (6, 15, '');");
			// Stop 6 is paired, so deleting it queues handheld id 15 for the outgoing deletes.
			new DecoStops(1).DeleteDecoStop(6);

			// Dive 99 has no pairing; the exchange still completes on the delete of 8.
			XmlDocument desktop = Exchange("<deletes><delete><type>Dive</type><id>8</id></delete><delete><type>Dive</type><id>99</id></delete></deletes>");

			// The handheld's delete of its dive 8 removes desktop dive 4 along with its pairing.
			Assert.Equal(0L, TestData.Scalar("SELECT COUNT(*) FROM Dives_tab"));
			Assert.Equal(0L, TestData.Scalar("SELECT COUNT(*) FROM SynchronizeDives_tab"));
			XmlNode delete = desktop.SelectSingleNode("/divelog/deletes/delete");
			Assert.Equal("DecoStop", delete["type"].InnerText);
			Assert.Equal("15", delete["id"].InnerText);
		}
	}
}
