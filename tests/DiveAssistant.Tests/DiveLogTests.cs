/*
 * Drives the dive log as a user would, through the main window's menu, the log's buttons and list,
 * and the entry forms. It checks both what the forms show and what lands in the log database, read
 * with TestData.Scalar. Most tests start from ThreeDives, whose table lets the entry form's
 * working out be traced by hand. The last two call formMain, Dive and the dive list directly, with
 * no window. Dialogs.Answer answers the questions a step opens, so an unanswered dialog fails the
 * test instead of hanging it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Selmerix.DiveAssistant;
using Xunit;

namespace DiveAssistant.Tests
{
	public class DiveLogTests
	{
		/// <summary>
		/// Diver 1 (auto-calculation, table "Demo") with dives 1, 2 and 10; dive 10 ended at 9:40
		/// today in group E, and its dive id 3 and deco stop 7 are paired with the handheld. The
		/// table has depths 12 and 14 for groups A to E, and surface interval entries for E.
		/// </summary>
		static void ThreeDives()
		{
			TestData.NewDataFolder();
			// This is an UPDATE rather than an INSERT because diver 1 is expected to be in the new
			// data folder already. Without that row these settings would change nothing.
			TestData.Log("UPDATE Divers_tab SET AutoCalc=1, DefaultTable='Demo', Unit='metric' WHERE Id=1;" +
				"INSERT INTO Divers_tab (Id, FirstName, LastName) VALUES (2, 'Bob', 'Buddy');" +
				"INSERT INTO Dives_tab (Id, DiverId, DiveNo, DiveDate, Location, TimeBottomMinutes) VALUES (1, 1, 1, '2024-05-01 00:00:00', 'Red Sea', '40');" +
				"INSERT INTO Dives_tab (Id, DiverId, DiveNo, DiveDate, Location, TimeBottomMinutes) VALUES (2, 1, 2, '2024-04-20 00:00:00', 'Malta', '35');" +
				"INSERT INTO Dives_tab (Id, DiverId, DiveNo, DiveDate, Location, TimeOutHours, TimeOutMinutes, PressureGroupOut, TimeBottomMinutes) " +
				"VALUES (3, 1, 10, '" + Connection.DateString(DateTime.Today) + "', 'Zeeland', '9', '40', 'E', '25');" +
				"INSERT INTO DecoStops_tab VALUES (7, 3, 5, 3, '2024-05-01 00:00:00');" +
				"INSERT INTO SynchronizeDives_tab VALUES (3, 33, ''); INSERT INTO SynchronizeDecoStops_tab VALUES (7, 77, '');");
			// RD_tab values are table, row, column, depth, group and minutes. Row 2 gives, for a
			// diver starting in E, the minutes out of the water at which each group is reached.
			TestData.Tables("INSERT INTO DiveTables_tab VALUES (1, 'Demo', 'metric', 'Repetitive', '1');" +
				"INSERT INTO RDColumn_tab VALUES (1, '0', 'A'), (1, '1', 'B'), (1, '2', 'C'), (1, '3', 'D'), (1, '4', 'E');" +
				"INSERT INTO RDRow_tab VALUES (1, '0', '12'), (1, '1', '14'), (1, '2', 'Surface interval');" +
				"INSERT INTO RD_tab VALUES (1, 0, 0, '12', 'A', '9'), (1, 0, 1, '12', 'B', '17'), (1, 0, 2, '12', 'C', '23'), (1, 0, 3, '12', 'D', '26'), (1, 0, 4, '12', 'E', '29');" +
				"INSERT INTO RD_tab VALUES (1, 1, 0, '14', 'A', '8'), (1, 1, 1, '14', 'B', '14'), (1, 1, 2, '14', 'C', '19'), (1, 1, 3, '14', 'D', '22'), (1, 1, 4, '14', 'E', '25');" +
				"INSERT INTO RD_tab VALUES (1, 2, 4, '', 'E', '7'), (1, 2, 4, '', 'D', '16'), (1, 2, 4, '', 'C', '38'), (1, 2, 4, '', 'B', '87'), (1, 2, 4, '', 'A', '268');");
		}

		/// <summary>Opens the dive log from the main window's Log menu, as a user does.</summary>
		static formDiveLogs OpenDiveLog(formMain main)
		{
			Ui.Menu(main, "&Dive Log");
			return Ui.Child<formDiveLogs>(main);
		}

		static string[] Numbers(formDiveLogs logs)
		{
			return Ui.Find<ListView>(logs, "listDiveLog").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
		}

		static void Select(formDiveLogs logs, string diveNo)
		{
			foreach (ListViewItem item in Ui.Find<ListView>(logs, "listDiveLog").Items)
				item.Selected = item.Text == diveNo;
		}

		/// <summary>
		/// Setting Text does not move focus, so OnLeave is raised by hand, as tabbing out of the
		/// box would raise it.
		/// </summary>
		static void Enter(Control form, string box, string text)
		{
			Control control = Ui.Find<Control>(form, box);
			control.Text = text;
			Ui.Raise(control, "OnLeave", EventArgs.Empty);
		}

		[Fact]
		public void ListShowsTheDivesAndKeepsItsSortAfterAReload()
		{
			ThreeDives();
			Ui.Run(main =>
			{
				formDiveLogs logs = OpenDiveLog(main);
				// The total is 40 + 35 + 25 = 100 bottom minutes, shown as 1 hrs 40 mins.
				Assert.Equal(new[] { "1", "2", "10" }, Numbers(logs));
				Assert.Equal("3", Ui.Find<Label>(logs, "labelTotalDives").Text);
				Assert.Equal("1 hrs 40 mins", Ui.Find<Label>(logs, "labelTotalTime").Text);

				ListView list = Ui.Find<ListView>(logs, "listDiveLog");
				// The expected order 2, 1, 10 is the order of the dates: 2024-04-20, 2024-05-01,
				// then today.
				Ui.Raise(list, "OnColumnClick", new ColumnClickEventArgs(1));
				Assert.Equal(new[] { "2", "1", "10" }, Numbers(logs));
				Ui.Raise(list, "OnColumnClick", new ColumnClickEventArgs(0));
				// A second click on column 0 reverses the sort. The result 10, 2, 1 is numeric
				// descending order, where text order would give 2, 10, 1. LoadDives must keep that
				// sort.
				Ui.Raise(list, "OnColumnClick", new ColumnClickEventArgs(0));
				logs.LoadDives();
				Assert.Equal(new[] { "10", "2", "1" }, Numbers(logs));
			});
		}

		[Fact]
		public void NewDiveIsWorkedOutFromTheTableAndSaved()
		{
			ThreeDives();
			Ui.Run(main =>
			{
				formDiveLogs logs = OpenDiveLog(main);
				Ui.Click(logs, "buttonNew");
				frmDiveLogEntry entry = main.MdiChildren.OfType<frmDiveLogEntry>().Single();
				// Dive 10 is the highest number, so the new dive is 11.
				Assert.Equal("Dive Log Entry - Dive 11", entry.Text);

				Ui.Find<ComboBox>(entry, "comboBoxLocation").Text = "Red Sea";
				Enter(entry, "textTimeInHours", "11");
				Enter(entry, "textTimeInMinutes", "7");
				Enter(entry, "textDepth", "13");
				Enter(entry, "textBottomHours", "0");
				Enter(entry, "textBottomMinutes", "11");
				// 87 minutes out in E reach B, and 11 minutes at 14 m with B's 14 reach E, each
				// exactly at the table's time.
				Assert.Equal("1", Ui.Find<TextBox>(entry, "textSIHours").Text);
				Assert.Equal("27", Ui.Find<TextBox>(entry, "textSIMinutes").Text);
				Assert.Equal("B", Ui.Find<ComboBox>(entry, "comboStartPG").Text);
				// 13 m has no row of its own, so the deeper 14 m row is read.
				Assert.Equal("14", Ui.Find<Label>(entry, "labelRNT").Text);
				// TBT is RNT plus bottom time: 14 + 11 = 25.
				Assert.Equal("25", Ui.Find<Label>(entry, "labelTBT").Text);
				Assert.Equal("E", Ui.Find<ComboBox>(entry, "comboEndPG").Text);
				Ui.Click(entry, "buttonPlan");
				// Time out is time in plus bottom time: 11:07 + 11 = 11:18.
				Assert.Equal("11", Ui.Find<TextBox>(entry, "textTimeOutHours").Text);
				Assert.Equal("18", Ui.Find<TextBox>(entry, "textTimeOutMinutes").Text);

				Ui.Raise(Ui.Find<PictureBox>(entry, "pictureBoxWeather"), "OnClick", EventArgs.Empty);
				// Index 0 of the weather list is stored as Sunny, as the check of Weather below
				// shows.
				Ui.Find<ComboBox>(entry, "comboBoxWeather").SelectedIndex = 0;
				Ui.Click(entry, "buttonWeatherOK");
				Ui.Find<TabControl>(entry, "tabControl").SelectedTab = Ui.Find<TabPage>(entry, "tabBuddy");
				Ui.Find<ComboBox>(entry, "comboBoxBuddy").Text = "Dana Fish";
				// The typed buddy ends up in diver 1's buddy list, which is checked in
				// BuddyList_tab below.
				Ui.Click(entry, "buttonBuddies");
				Ui.Click(entry, "buttonOK");

				Assert.Equal(new[] { "1", "2", "10", "11" }, Numbers(logs));
				Assert.Equal("4", Ui.Find<Label>(logs, "labelTotalDives").Text);
				Assert.Equal("4", main.fStatistics.Controls["Total Dives"].Text);
				// ABT holds the 11 bottom minutes, and the groups in and out are B and E as worked
				// out above.
				Assert.Equal("11|Red Sea|B|E|14|25|11|11|18|Dana Fish|Sunny", TestData.Scalar("SELECT DiveNo || '|' || Location || '|' || PressureGroupIn || '|' || PressureGroupOut || '|' || RNT || '|' || TBT || '|' || ABT" +
					" || '|' || TimeOutHours || '|' || TimeOutMinutes || '|' || DiveBuddy || '|' || Weather FROM Dives_tab WHERE DiveNo=11"));
				Assert.Equal("Dana Fish", TestData.Scalar("SELECT FirstName || ' ' || LastName FROM BuddyList_tab WHERE DiverId=1"));
			});
		}

		[Fact]
		public void EditOpensOneEditorPerDiveAndSavesOnOkOrWhenClosingAsksSo()
		{
			ThreeDives();
			Ui.Run(main =>
			{
				formDiveLogs logs = OpenDiveLog(main);
				Select(logs, "2");
				// A second Update on the same dive must not open a second editor; the Single call
				// below fails if it does.
				Ui.Click(logs, "buttonUpdate");
				Ui.Click(logs, "buttonUpdate");
				frmDiveLogEntry entry = main.MdiChildren.OfType<frmDiveLogEntry>().Single();
				Ui.Find<ComboBox>(entry, "comboBoxLocation").Text = "Gozo";
				Ui.Click(entry, "buttonOK");
				// Row 1 is dive 2 in the list's order 1, 2, 10, and sub-item 2 is its location.
				Assert.Equal("Gozo", Ui.Find<ListView>(logs, "listDiveLog").Items[1].SubItems[2].Text);

				Select(logs, "10");
				Ui.Click(logs, "buttonUpdate");
				entry = main.MdiChildren.OfType<frmDiveLogEntry>().Single();
				Ui.Find<TextBox>(entry, "textNotes").Text = "Murky";
				// Closing with an unsaved note asks whether to save, and Yes stores the note in
				// the Comment column.
				List<Form> asked = Dialogs.Answer(entry.Close, "Yes");
				Assert.NotEmpty(asked);
				Assert.Equal("Gozo", TestData.Scalar("SELECT Location FROM Dives_tab WHERE Id=2"));
				Assert.Equal("Murky", TestData.Scalar("SELECT Comment FROM Dives_tab WHERE Id=3"));
			});
		}

		[Fact]
		public void DeleteRemovesTheDiveAndItsStopsAndQueuesThemForTheHandheld()
		{
			ThreeDives();
			Ui.Run(main =>
			{
				formDiveLogs logs = OpenDiveLog(main);
				Select(logs, "10");
				// Dive 10 has id 3. Its handheld pairings, 33 and 77, are queued in Delete_tab,
				// and the last dive falls back to 2.
				Dialogs.Answer(() => Ui.Click(logs, "buttonDelete"), "Yes");

				Assert.Equal(new[] { "1", "2" }, Numbers(logs));
				Assert.Equal(0L, TestData.Scalar("SELECT COUNT(*) FROM Dives_tab WHERE Id=3"));
				Assert.Equal(0L, TestData.Scalar("SELECT COUNT(*) FROM DecoStops_tab"));
				// The rows are ordered by Type before group_concat so that the joined text comes
				// out in a fixed order.
				Assert.Equal("DecoStop:77,Dive:33", TestData.Scalar("SELECT group_concat(Type || ':' || ID) FROM (SELECT * FROM Delete_tab ORDER BY Type)"));
				Assert.Equal("2", main.fStatistics.Controls["Total Dives"].Text);
				Assert.Equal("2", Ui.Find<Label>(logs, "labelLastDive").Text);
			});
		}

		[Fact]
		public void CloneCopiesTheDiveWithItsStopsAndCloneToDiverFilesItUnderTheChosenDiver()
		{
			ThreeDives();
			Ui.Run(main =>
			{
				formDiveLogs logs = OpenDiveLog(main);
				Select(logs, "10");
				// The answer sets the clone's number in the dialog and then confirms it.
				Dialogs.Answer(() => Ui.Click(logs, "buttonDuplicate"), dialog => () => { Ui.Find<TextBox>(dialog, "textDiveNo").Text = "12"; Ui.Click(dialog, "buttonOK"); });
				Assert.Equal(new[] { "1", "2", "10", "12" }, Numbers(logs));
				Assert.Equal("12", Ui.Find<Label>(logs, "labelLastDive").Text);
				// The copied stop of depth 5 reads back as 5.0.
				Assert.Equal("Zeeland|5.0", TestData.Scalar("SELECT d.Location || '|' || s.Depth FROM Dives_tab d, DecoStops_tab s WHERE d.DiveNo=12 AND s.DiveId=d.Id"));

				Select(logs, "1");
				// Menu item 6 of the list's context menu is expected to be Clone to diver, and
				// index 1 of comboDivers is expected to pick diver 2.
				Dialogs.Answer(Ui.Find<ListView>(logs, "listDiveLog").ContextMenu.MenuItems[6].PerformClick, dialog => () => { Ui.Find<ComboBox>(dialog, "comboDivers").SelectedIndex = 1; Ui.Click(dialog, "buttonOK"); });
				// Id 4 went to the clone of dive 10, so this copy is id 5, and it is expected to
				// be numbered 13.
				Assert.Equal("2|13|Red Sea", TestData.Scalar("SELECT DiverId || '|' || DiveNo || '|' || Location FROM Dives_tab WHERE Id=5"));
			});
		}

		[Fact]
		public void PrintSendsTheSelectedDiveToThePrinter()
		{
			ThreeDives();
			// The printed dive is expected as a new file in the PDF folder under the user's
			// personal folder, so the files already there are counted first.
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PDF");
			int before = Directory.Exists(folder) ? Directory.GetFiles(folder).Length : 0;
			Ui.Run(main =>
			{
				formDiveLogs logs = OpenDiveLog(main);
				Select(logs, "10");
				List<Form> error = Dialogs.Answer(() =>
				{
					Ui.Click(logs, "buttonPrint");
					// The new file may appear after the click returns, so the folder is polled for
					// up to 100 × 200 ms = 20 s.
					for (int i = 0; i < 100 && (!Directory.Exists(folder) || Directory.GetFiles(folder).Length == before); i++)
						System.Threading.Thread.Sleep(200);
					// DoEvents lets calls posted in the meantime run, so any message box they open
					// is still answered within the step.
					Application.DoEvents();
				}, "OK");
				Assert.Empty(error);
				Assert.True(Directory.GetFiles(folder).Length > before);
			});
		}

		[Fact]
		public void DiveLogOpensAgainAfterItWasClosed()
		{
			ThreeDives();
			Ui.Run(main =>
			{
				formDiveLogs logs = OpenDiveLog(main);
				OpenDiveLog(main);
				// The menu reuses the open dive log instead of opening a second one.
				Assert.Single(main.MdiChildren.OfType<formDiveLogs>());
				Ui.Click(logs, "buttonClose");
				// After Close, the menu opens a new form rather than the closed one.
				Assert.NotSame(logs, OpenDiveLog(main));
			});
		}

		/// <summary>
		/// Unregistered, New and Clone work while the diver has at most 10 dives; past that they
		/// show the popup and Clone to diver does nothing.
		/// </summary>
		[Fact]
		public void FreeEditionStopsNewAndClonePastTenDives()
		{
			TestData.NewDataFolder();
			for (int i = 1; i <= 10; i++)
				TestData.Log("INSERT INTO Dives_tab (Id, DiverId, DiveNo) VALUES (" + i + ", 1, " + i + ")");
			Ui.Run(main =>
			{
				formDiveLogs logs = OpenDiveLog(main);
				Ui.Click(logs, "buttonNew");
				// With 10 dives stored, an 11th dive is still allowed.
				Ui.Click(main.MdiChildren.OfType<frmDiveLogEntry>().Single(), "buttonOK");
				Assert.Equal(11L, TestData.Scalar("SELECT COUNT(*) FROM Dives_tab"));

				List<Form> popup = Dialogs.Answer(() => Ui.Click(logs, "buttonNew"), "OK");
				Assert.IsType<formUnregisteredPopup>(popup[0]);
				Select(logs, "3");
				popup = Dialogs.Answer(() => Ui.Click(logs, "buttonDuplicate"), "OK");
				Assert.IsType<formUnregisteredPopup>(popup[0]);
				popup = Dialogs.Answer(() =>
				{
					Ui.Find<ListView>(logs, "listDiveLog").ContextMenu.MenuItems[6].PerformClick();
					// DoEvents lets a popup posted by the menu item show within the step; none is
					// expected.
					Application.DoEvents();
				}, "OK");
				Assert.Empty(popup);
				Assert.Equal(11L, TestData.Scalar("SELECT COUNT(*) FROM Dives_tab"));
				Assert.Empty(main.MdiChildren.OfType<frmDiveLogEntry>());
			});
		}

		/// <summary>
		/// What the entry form's working out meets beyond the new dive's path: a dive numbered
		/// higher is not the previous one, and the first dive has none; a dive starting before
		/// the previous one ended has no surface interval; a dive below the table's depths or
		/// past its times has no group (-1 for residual nitrogen), nor has a diver out longer
		/// than the table's last interval.
		/// </summary>
		[Fact]
		public void WorkingOutBeyondTheTableAndTheDives()
		{
			ThreeDives();
			formMain.LoadData();
			Dive dive = new Dive();
			dive.DiveNo = 5;
			// PreviousDive picks the highest number below 5, which is dive 2, not dive 10.
			Assert.Equal(2, formMain.dives.PreviousDive(dive).DiveNo);
			dive.DiveNo = 1;
			Assert.Null(formMain.dives.PreviousDive(dive));
			dive.DiveDate = DateTime.Today;
			dive.TimeInHours = "9";
			// Dive 10 (id 3) ended at 9:40, after this dive's 9:00 start, so every part of the
			// interval is zero.
			SurfaceInterval si = formMain.dives.CalcSI(new Dive(3), dive);
			Assert.Equal(new[] { 0, 0, 0 }, new[] { si.Days, si.Hours, si.Minutes });

			// 15 m is deeper than the table's last row, which is 14 m.
			Assert.Equal(-1, Dive.calcResidualNitrogen(1, 15, "A"));
			// No entry of table 1 holds 12 with 30: the 12 m row ends at 29 minutes, and no row is
			// 30 deep.
			Assert.Equal("", Dive.FindPG(1, 30, 12));
			si.Days = 1;
			// A whole day out is past E's last interval of 268 minutes.
			Assert.Equal("", Dive.FindSIPG(1, "E", si));
		}

		/// <summary>
		/// Deleting an unpaired dive queues nothing; the tanks and photos go with it.
		/// </summary>
		[Fact]
		public void DeletingAnUnpairedDiveQueuesNothing()
		{
			ThreeDives();
			TestData.Log("INSERT INTO GasMixes_tab (Cylinder, DiveId) VALUES (4, 1); INSERT INTO Photos_tab (Id, DiveId) VALUES (6, 1);");
			formMain.LoadData();
			// Dive 1 has no row in SynchronizeDives_tab, so nothing goes to Delete_tab.
			formMain.dives.DeleteDive(1);

			Assert.Equal(2, formMain.dives.Count);
			Assert.Equal(0L, TestData.Scalar("SELECT COUNT(*) FROM Delete_tab"));
			Assert.Equal(0L, TestData.Scalar("SELECT (SELECT COUNT(*) FROM GasMixes_tab) + (SELECT COUNT(*) FROM Photos_tab) + (SELECT COUNT(*) FROM Dives_tab WHERE Id=1)"));
		}
	}
}
