/*
 * Checks three pieces of the core against a new data folder. They are the main window's statistics
 * as worked out from stored dives, the next deco stop id of an empty table, and copying a dive's
 * deco stops under another dive.
 */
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
			// Diver 1's dives last 70 and 50 minutes (the empty hours count as none), which gives
			// 120 in all and 60 on average. Diver 2's dive 30 is left out of the figures.
			TestData.Log("INSERT INTO Dives_tab (Id, DiverId, DiveNo, TimeBottomHours, TimeBottomMinutes) VALUES (1, 1, 7, '1', '10');" +
				"INSERT INTO Dives_tab (Id, DiverId, DiveNo, TimeBottomHours, TimeBottomMinutes) VALUES (2, 1, 9, '', '50');" +
				"INSERT INTO Dives_tab (Id, DiverId, DiveNo, TimeBottomMinutes) VALUES (3, 2, 30, '59');");

			Ui.Run(main =>
			{
				Control.ControlCollection c = main.fStatistics.Controls;
				Assert.Equal("2", c["Total Dives"].Text);
				Assert.Equal("9", c["Last Dive"].Text);
				Assert.Equal("2 hrs 0 mins", c["Total Dive Time"].Text);
				Assert.Equal("1 hrs 0 mins", c["Avg Dive Time"].Text);
			});
		}

		[Fact]
		public void MaxIdOfAnEmptyTableIsZero()
		{
			TestData.NewDataFolder();
			DecoStops.LoadMaxId();
			Assert.Equal(1, DecoStops.getNextId());
		}

		[Fact]
		public void DuplicateCopiesStopsUnderTheNewDive()
		{
			TestData.NewDataFolder();
			TestData.Log("INSERT INTO DecoStops_tab VALUES (3, 1, 6, 3, '')");
			// With 3 read as the largest stop id, the copied stop is expected to take id 4.
			DecoStops.LoadMaxId();

			DecoStops copy = new DecoStops(2);
			copy.Duplicate(new DecoStops(1));

			DecoStops stored = new DecoStops(2);
			Assert.Equal(1, stored.Count);
			Assert.Equal(4, stored.getDecoStop(0).ID);
			Assert.Equal(3, stored.getDecoStop(0).Time);
		}
	}
}
