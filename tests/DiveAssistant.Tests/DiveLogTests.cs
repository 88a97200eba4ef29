using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
			TestData.Log("UPDATE Divers_tab SET AutoCalc=1, DefaultTable='Demo', Unit='metric' WHERE Id=1;" +
				"INSERT INTO Divers_tab (Id, FirstName, LastName) VALUES (2, 'Bob', 'Buddy');" +
				"INSERT INTO Dives_tab (Id, DiverId, DiveNo, DiveDate, Location, TimeBottomMinutes) VALUES (1, 1, 1, '2024-05-01 00:00:00', 'Red Sea', '40');" +
				"INSERT INTO Dives_tab (Id, DiverId, DiveNo, DiveDate, Location, TimeBottomMinutes) VALUES (2, 1, 2, '2024-04-20 00:00:00', 'Malta', '35');" +
				"INSERT INTO Dives_tab (Id, DiverId, DiveNo, DiveDate, Location, TimeOutHours, TimeOutMinutes, PressureGroupOut, TimeBottomMinutes) " +
				"VALUES (3, 1, 10, '" + Connection.DateString(DateTime.Today) + "', 'Zeeland', '9', '40', 'E', '25');" +
				"INSERT INTO DecoStops_tab VALUES (7, 3, 5, 3, '2024-05-01 00:00:00');" +
				"INSERT INTO SynchronizeDives_tab VALUES (3, 33, ''); INSERT INTO SynchronizeDecoStops_tab VALUES (7, 77, '');");
			TestData.Tables("INSERT INTO DiveTables_tab VALUES (1, 'Demo', 'metric', 'Repetitive', '1');" +
				"INSERT INTO RDColumn_tab VALUES (1, '0', 'A'), (1, '1', 'B'), (1, '2', 'C'), (1, '3', 'D'), (1, '4', 'E');" +
				"INSERT INTO RDRow_tab VALUES (1, '0', '12'), (1, '1', '14'), (1, '2', 'Surface interval');" +
				"INSERT INTO RD_tab VALUES (1, 0, 0, '12', 'A', '9'), (1, 0, 1, '12', 'B', '17'), (1, 0, 2, '12', 'C', '23'), (1, 0, 3, '12', 'D', '26'), (1, 0, 4, '12', 'E', '29');" +
				"INSERT INTO RD_tab VALUES (1, 1, 0, '14', 'A', '8'), (1, 1, 1, '14', 'B', '14'), (1, 1, 2, '14', 'C', '19'), (1, 1, 3, '14', 'D', '22'), (1, 1, 4, '14', 'E', '25');" +
				"INSERT INTO RD_tab VALUES (1, 2, 4, '', 'E', '7'), (1, 2, 4, '', 'D', '16'), (1, 2, 4, '', 'C', '38'), (1, 2, 4, '', 'B', '87'), (1, 2, 4, '', 'A', '268');");
		}

		/// <summary>
		/// Runs body on a shown main window, then closes it as a user does, which closes its
		/// child windows.
		/// </summary>
		static void WithMain(Action<formMain> body)
		{
			formMain main = new formMain();
			main.Show();
			try
			{
				body(main);
			}
			finally
			{
				main.Close();
				main.Dispose();
			}
		}

		/// <summary>Opens the dive log from the main window's Log menu, as a user does.</summary>
		static formDiveLogs OpenDiveLog(formMain main)
		{
			main.Menu.MenuItems[1].MenuItems[0].PerformClick();
			return main.MdiChildren.OfType<formDiveLogs>().LastOrDefault();
		}

		static T Find<T>(Control form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		static string[] Numbers(formDiveLogs logs)
		{
			return Find<ListView>(logs, "listDiveLog").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
		}

		static void Select(formDiveLogs logs, string diveNo)
		{
			foreach (ListViewItem item in Find<ListView>(logs, "listDiveLog").Items)
				item.Selected = item.Text == diveNo;
		}

		static void Click(Control form, string button)
		{
			Find<Button>(form, button).PerformClick();
		}

		/// <summary>Raises a control's event as Windows Forms does, e.g. Raise(box, "OnLeave").</summary>
		static void Raise(Control control, string method, EventArgs e)
		{
			control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { e.GetType() }, null).Invoke(control, new object[] { e });
		}

		static void Enter(Control form, string box, string text)
		{
			Control control = Find<Control>(form, box);
			control.Text = text;
			Raise(control, "OnLeave", EventArgs.Empty);
		}

		static object Scalar(string sql)
		{
			return TestData.Scalar(sql);
		}

		[Fact]
		public void ListShowsTheDivesAndKeepsItsSortAfterAReload()
		{
			ThreeDives();
			WithMain(main =>
			{
				formDiveLogs logs = OpenDiveLog(main);
				Assert.Equal(new[] { "1", "2", "10" }, Numbers(logs));
				Assert.Equal("3", Find<Label>(logs, "labelTotalDives").Text);
				Assert.Equal("1 hrs 40 mins", Find<Label>(logs, "labelTotalTime").Text);

				ListView list = Find<ListView>(logs, "listDiveLog");
				Raise(list, "OnColumnClick", new ColumnClickEventArgs(1));
				Assert.Equal(new[] { "2", "1", "10" }, Numbers(logs));
				Raise(list, "OnColumnClick", new ColumnClickEventArgs(0));
				Raise(list, "OnColumnClick", new ColumnClickEventArgs(0));
				logs.LoadDives();
				Assert.Equal(new[] { "10", "2", "1" }, Numbers(logs));
				Raise(list, "OnColumnClick", new ColumnClickEventArgs(0));
			});
		}

		[Fact]
		public void NewDiveIsWorkedOutFromTheTableAndSaved()
		{
			ThreeDives();
			WithMain(main =>
			{
				formDiveLogs logs = OpenDiveLog(main);
				Click(logs, "buttonNew");
				frmDiveLogEntry entry = main.MdiChildren.OfType<frmDiveLogEntry>().Single();
				Assert.Equal("Dive Log Entry - Dive 11", entry.Text);

				Find<ComboBox>(entry, "comboBoxLocation").Text = "Red Sea";
				Enter(entry, "textTimeInHours", "11");
				Enter(entry, "textTimeInMinutes", "0");
				Enter(entry, "textDepth", "13");
				Enter(entry, "textBottomHours", "0");
				Enter(entry, "textBottomMinutes", "10");
				Assert.Equal("1", Find<TextBox>(entry, "textSIHours").Text);
				Assert.Equal("20", Find<TextBox>(entry, "textSIMinutes").Text);
				Assert.Equal("B", Find<ComboBox>(entry, "comboStartPG").Text);
				Assert.Equal("14", Find<Label>(entry, "labelRNT").Text);
				Assert.Equal("24", Find<Label>(entry, "labelTBT").Text);
				Assert.Equal("E", Find<ComboBox>(entry, "comboEndPG").Text);
				Click(entry, "buttonPlan");
				Assert.Equal("11", Find<TextBox>(entry, "textTimeOutHours").Text);
				Assert.Equal("10", Find<TextBox>(entry, "textTimeOutMinutes").Text);

				Raise(Find<PictureBox>(entry, "pictureBoxWeather"), "OnClick", EventArgs.Empty);
				Find<ComboBox>(entry, "comboBoxWeather").SelectedIndex = 0;
				Click(entry, "buttonWeatherOK");
				Find<TabControl>(entry, "tabControl").SelectedTab = Find<TabPage>(entry, "tabBuddy");
				Find<ComboBox>(entry, "comboBoxBuddy").Text = "Dana Fish";
				Click(entry, "buttonBuddies");
				Click(entry, "buttonOK");

				Assert.Equal(new[] { "1", "2", "10", "11" }, Numbers(logs));
				Assert.Equal("4", Find<Label>(logs, "labelTotalDives").Text);
				Assert.Equal("4", main.fStatistics.Controls["Total Dives"].Text);
				Assert.Equal("11|Red Sea|B|E|14|24|10|11|10|Dana Fish|Sunny", Scalar("SELECT DiveNo || '|' || Location || '|' || PressureGroupIn || '|' || PressureGroupOut || '|' || RNT || '|' || TBT || '|' || ABT" +
					" || '|' || TimeOutHours || '|' || TimeOutMinutes || '|' || DiveBuddy || '|' || Weather FROM Dives_tab WHERE DiveNo=11"));
				Assert.Equal("Dana Fish", Scalar("SELECT FirstName || ' ' || LastName FROM BuddyList_tab WHERE DiverId=1"));
			});
		}

		[Fact]
		public void EditOpensOneEditorPerDiveAndSavesOnOkOrWhenClosingAsksSo()
		{
			ThreeDives();
			WithMain(main =>
			{
				formDiveLogs logs = OpenDiveLog(main);
				Select(logs, "2");
				Click(logs, "buttonUpdate");
				Click(logs, "buttonUpdate");
				frmDiveLogEntry entry = main.MdiChildren.OfType<frmDiveLogEntry>().Single();
				Find<ComboBox>(entry, "comboBoxLocation").Text = "Gozo";
				Click(entry, "buttonOK");
				Assert.Equal("Gozo", Find<ListView>(logs, "listDiveLog").Items[1].SubItems[2].Text);

				Select(logs, "10");
				Click(logs, "buttonUpdate");
				entry = main.MdiChildren.OfType<frmDiveLogEntry>().Single();
				Find<TextBox>(entry, "textNotes").Text = "Murky";
				List<Form> asked = Dialogs.Answer(entry.Close, "Yes");
				Assert.NotEmpty(asked);
				Assert.Equal("Gozo", Scalar("SELECT Location FROM Dives_tab WHERE Id=2"));
				Assert.Equal("Murky", Scalar("SELECT Comment FROM Dives_tab WHERE Id=3"));
			});
		}

		[Fact]
		public void DeleteRemovesTheDiveAndItsStopsAndQueuesThemForTheHandheld()
		{
			ThreeDives();
			WithMain(main =>
			{
				formDiveLogs logs = OpenDiveLog(main);
				Select(logs, "10");
				Dialogs.Answer(() => Click(logs, "buttonDelete"), "Yes");

				Assert.Equal(new[] { "1", "2" }, Numbers(logs));
				Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM Dives_tab WHERE Id=3") );
				Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM DecoStops_tab"));
				Assert.Equal("DecoStop:77,Dive:33", Scalar("SELECT group_concat(Type || ':' || ID) FROM (SELECT * FROM Delete_tab ORDER BY Type)"));
				Assert.Equal("2", main.fStatistics.Controls["Total Dives"].Text);
			});
		}

		[Fact]
		public void CloneCopiesTheDiveWithItsStopsAndCloneToDiverFilesItUnderTheChosenDiver()
		{
			ThreeDives();
			WithMain(main =>
			{
				formDiveLogs logs = OpenDiveLog(main);
				Select(logs, "10");
				Dialogs.Answer(() => Click(logs, "buttonDuplicate"), dialog => () => { Find<TextBox>(dialog, "textDiveNo").Text = "12"; Click(dialog, "buttonOK"); });
				Assert.Equal(new[] { "1", "2", "10", "12" }, Numbers(logs));
				Assert.Equal("Zeeland|5.0", Scalar("SELECT d.Location || '|' || s.Depth FROM Dives_tab d, DecoStops_tab s WHERE d.DiveNo=12 AND s.DiveId=d.Id"));

				Select(logs, "1");
				Dialogs.Answer(Find<ListView>(logs, "listDiveLog").ContextMenu.MenuItems[6].PerformClick, dialog => () => { Find<ComboBox>(dialog, "comboDivers").SelectedIndex = 1; Click(dialog, "buttonOK"); });
				Assert.Equal("2|13|Red Sea", Scalar("SELECT DiverId || '|' || DiveNo || '|' || Location FROM Dives_tab WHERE Id=5"));
			});
		}

		[Fact]
		public void PrintSendsTheSelectedDiveToThePrinter()
		{
			ThreeDives();
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PDF");
			int before = Directory.Exists(folder) ? Directory.GetFiles(folder).Length : 0;
			WithMain(main =>
			{
				formDiveLogs logs = OpenDiveLog(main);
				Select(logs, "10");
				List<Form> error = Dialogs.Answer(() =>
				{
					Click(logs, "buttonPrint");
					for (int i = 0; i < 100 && (!Directory.Exists(folder) || Directory.GetFiles(folder).Length == before); i++)
						System.Threading.Thread.Sleep(200);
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
			WithMain(main =>
			{
				formDiveLogs logs = OpenDiveLog(main);
				OpenDiveLog(main);
				Assert.Single(main.MdiChildren.OfType<formDiveLogs>());
				Click(logs, "buttonClose");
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
			WithMain(main =>
			{
				formDiveLogs logs = OpenDiveLog(main);
				Click(logs, "buttonNew");
				Click(main.MdiChildren.OfType<frmDiveLogEntry>().Single(), "buttonOK");
				Assert.Equal(11L, Scalar("SELECT COUNT(*) FROM Dives_tab"));

				List<Form> popup = Dialogs.Answer(() => Click(logs, "buttonNew"), "OK");
				Assert.IsType<formUnregisteredPopup>(popup[0]);
				Select(logs, "3");
				popup = Dialogs.Answer(() => Click(logs, "buttonDuplicate"), "OK");
				Assert.IsType<formUnregisteredPopup>(popup[0]);
				popup = Dialogs.Answer(() =>
				{
					Find<ListView>(logs, "listDiveLog").ContextMenu.MenuItems[6].PerformClick();
					Application.DoEvents();
				}, "OK");
				Assert.Empty(popup);
				Assert.Equal(11L, Scalar("SELECT COUNT(*) FROM Dives_tab"));
				Assert.Empty(main.MdiChildren.OfType<frmDiveLogEntry>());
			});
		}

		/// <summary>
		/// The previous dive is the one numbered just below, listed or not; the surface interval
		/// runs from its time out to the dive's time in, and is 0 when they overlap.
		/// </summary>
		[Fact]
		public void PreviousDiveAndSurfaceInterval()
		{
			ThreeDives();
			formMain.LoadData();
			Dive dive = new Dive();
			dive.DiveNo = 5;
			Assert.Equal(2, formMain.dives.PreviousDive(dive).DiveNo);
			dive.DiveNo = 1;
			Assert.Null(formMain.dives.PreviousDive(dive));

			Dive previous = new Dive(3);
			dive.DiveDate = DateTime.Today.AddDays(2);
			dive.TimeInHours = "8";
			dive.TimeInMinutes = "";
			SurfaceInterval si = formMain.dives.CalcSI(previous, dive);
			Assert.Equal(new[] { 1, 22, 20 }, new[] { si.Days, si.Hours, si.Minutes });
			dive.DiveDate = DateTime.Today;
			dive.TimeInHours = "9";
			si = formMain.dives.CalcSI(previous, dive);
			Assert.Equal(new[] { 0, 0, 0 }, new[] { si.Days, si.Hours, si.Minutes });
		}

		/// <summary>
		/// A dive counts at the table's next depth down; times beyond the table and depths below
		/// it give no group (-1 for residual nitrogen); a long surface interval clears the group.
		/// </summary>
		[Fact]
		public void TableLookUps()
		{
			ThreeDives();
			Assert.Equal(14, Dive.calcResidualNitrogen(1, 12.5, "B"));
			Assert.Equal(9, Dive.calcResidualNitrogen(1, 12, "A"));
			Assert.Equal(-1, Dive.calcResidualNitrogen(1, 15, "A"));
			Assert.Equal(-1, Dive.calcResidualNitrogen(2, 12, "A"));
			Assert.Equal("C", Dive.FindPG(1, 18, 12));
			Assert.Equal("C", Dive.FindPG(1, 23, 12));
			Assert.Equal("", Dive.FindPG(1, 30, 12));
			Assert.Equal("", Dive.FindPG(1, 5, 20));

			SurfaceInterval si = new SurfaceInterval();
			si.Minutes = 16;
			Assert.Equal("D", Dive.FindSIPG(1, "E", si));
			si.Hours = 4;
			Assert.Equal("A", Dive.FindSIPG(1, "E", si));
			si.Days = 1;
			Assert.Equal("", Dive.FindSIPG(1, "E", si));
			Assert.Equal("", Dive.FindSIPG(1, "D", si));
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
			formMain.dives.DeleteDive(1);

			Assert.Equal(2, formMain.dives.Count);
			Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM Delete_tab"));
			Assert.Equal(0L, Scalar("SELECT (SELECT COUNT(*) FROM GasMixes_tab) + (SELECT COUNT(*) FROM Photos_tab) + (SELECT COUNT(*) FROM Dives_tab WHERE Id=1)"));
		}
	}
}
