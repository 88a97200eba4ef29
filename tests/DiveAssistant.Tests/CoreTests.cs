using System;
using System.Linq;
using System.Windows.Forms;
using Selmerix.DiveAssistant;
using Xunit;

namespace DiveAssistant.Tests
{
	public class CoreTests
	{
		[Fact]
		public void MainWindowStatisticsComeFromStoredDives()
		{
			TestData.NewDataFolder();
			TestData.Log("INSERT INTO Dives_tab (Id, DiverId, DiveNo, TimeBottomHours, TimeBottomMinutes) VALUES (1, 1, 7, '1', '10');" +
				"INSERT INTO Dives_tab (Id, DiverId, DiveNo, TimeBottomHours, TimeBottomMinutes) VALUES (2, 1, 9, '', '50');" +
				"INSERT INTO Dives_tab (Id, DiverId, DiveNo, TimeBottomMinutes) VALUES (3, 2, 30, '59');");

			using (formMain main = new formMain())
			{
				main.Show();
				Control.ControlCollection c = main.fStatistics.Controls;
				Assert.Equal("2", c["Total Dives"].Text);
				Assert.Equal("9", c["Last Dive"].Text);
				Assert.Equal("2 hrs 0 mins", c["Total Dive Time"].Text);
				Assert.Equal("1 hrs 0 mins", c["Avg Dive Time"].Text);
			}
		}

		[Fact]
		public void DiveEditsAreSavedAndLoadedById()
		{
			TestData.NewDataFolder();
			formMain.LoadData();
			Dive dive = new Dive();
			dive.ProvideNewID(Dives.getNextId());
			dive.DiverId = 1;
			dive.Location = "Reef";
			dive.Save();
			Dive edited = new Dive(dive.ID);
			edited.Comment = "it's calm";
			edited.Save();

			Dive loaded = new Dive(dive.ID);
			Assert.Equal("Reef", loaded.Location);
			Assert.Equal("it's calm", loaded.Comment);
		}

		[Fact]
		public void DecoStopsLoadOnlyTheirDiveInIdOrder()
		{
			TestData.NewDataFolder();
			TestData.Log("INSERT INTO DecoStops_tab VALUES (5, 1, 6, 3, '');INSERT INTO DecoStops_tab VALUES (2, 1, 3, 5, '');" +
				"INSERT INTO DecoStops_tab VALUES (9, 2, 4.5, 1, '')");

			DecoStops stops = new DecoStops(1);
			Assert.Equal(2, stops.Count);
			Assert.Equal(2, stops.getDecoStop(0).ID);
			Assert.Equal(6f, stops.getDecoStop(1).Depth);
			DecoStops.LoadMaxId();
			Assert.Equal(10, DecoStops.getNextId());
		}

		[Fact]
		public void MaxIdOfAnEmptyTableIsZero()
		{
			TestData.NewDataFolder();
			DecoStops.LoadMaxId();
			Assert.Equal(1, DecoStops.getNextId());
		}

		[Fact]
		public void DeletingAStopPairedWithTheHandheldQueuesItsDelete()
		{
			TestData.NewDataFolder();
			TestData.Log("INSERT INTO DecoStops_tab VALUES (4, 1, 6, 3, '');INSERT INTO DecoStops_tab VALUES (5, 1, 3, 3, '');" +
				"INSERT INTO SynchronizeDecoStops_tab VALUES (4, 40, '')");

			DecoStops stops = new DecoStops(1);
			stops.DeleteDecoStop(4);
			stops.DeleteDecoStop(5);

			Assert.Equal(0, stops.Count);
			Assert.Equal(0L, TestData.Scalar("SELECT COUNT(*) FROM DecoStops_tab"));
			Assert.Equal(0L, TestData.Scalar("SELECT COUNT(*) FROM SynchronizeDecoStops_tab"));
			Assert.Equal("DecoStop:40", TestData.Scalar("SELECT group_concat(Type || ':' || ID) FROM Delete_tab"));
		}

		[Fact]
		public void DuplicateCopiesStopsUnderTheNewDive()
		{
			TestData.NewDataFolder();
			TestData.Log("INSERT INTO DecoStops_tab VALUES (3, 1, 6, 3, '')");
			DecoStops.LoadMaxId();

			DecoStops copy = new DecoStops(2);
			copy.Duplicate(new DecoStops(1));

			DecoStops stored = new DecoStops(2);
			Assert.Equal(1, stored.Count);
			Assert.Equal(4, stored.getDecoStop(0).ID);
			Assert.Equal(3, stored.getDecoStop(0).Time);
		}

		[Fact]
		public void DateLiteralsCompareAsDates()
		{
			TestData.NewDataFolder();
			TestData.Log("INSERT INTO DecoStops_tab VALUES (1, 1, 6, 3, '2024-05-01 10:00:00');" +
				"INSERT INTO DecoStops_tab VALUES (2, 1, 6, 3, '2024-05-03 09:00:00')");

			Connection.RunStatement("DELETE FROM DecoStops_tab WHERE LastUpdated > #" + Connection.DateString(new DateTime(2024, 5, 2)) + "#");

			Assert.Equal(1, new DecoStops(1).Count);
		}
	}
}
