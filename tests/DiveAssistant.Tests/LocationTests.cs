using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Selmerix.DiveAssistant;
using Xunit;

namespace DiveAssistant.Tests
{
	public class LocationTests
	{
		/// <summary>
		/// The entry form asks on closing; answering No lets it close without leaving a dialog
		/// open.
		/// </summary>
		private static void Close(frmDiveLogEntry entry)
		{
			Dialogs.Answer(entry.Close, "No");
		}

		private static void TwoLocations()
		{
			// Both locations belong to diver 1. Malta is listed first, so the sites window opens
			// on Blue Hole.
			TestData.Log("INSERT INTO Locations_tab (Id, DiverId, Location) VALUES (1, 1, 'Malta'), (2, 1, 'Red Sea');" +
				"INSERT INTO DiveSites_tab (Id, LocationId, Name) VALUES (1, 1, 'Blue Hole'), (2, 2, 'Ras Mohammed');");
		}

		[Fact]
		public void NewLocationShowsAtOnceInEveryOpenList()
		{
			TestData.NewDataFolder();
			Ui.Run(main =>
			{
				// The entry form and both windows are open before the location is added, so the
				// asserts show whether each of them refreshes.
				frmDiveLogEntry entry = Ui.NewDive(main);
				Ui.Menu(main, "L&ocations");
				Ui.Menu(main, "Dive &Sites");
				formLocations list = Ui.Child<formLocations>(main);
				Ui.Click(list, "buttonNew");
				formLocation edit = Ui.Child<formLocation>(main);
				Ui.Find<TextBox>(edit, "textLocation").Text = "Red Sea";
				Ui.Find<ComboBox>(edit, "comboBoxCountry").Text = "Egypt";
				Ui.Click(edit, "buttonOK");

				Assert.Equal("Red Sea", Ui.Find<ListView>(list, "listLocations").Items[0].Text);
				Assert.Equal("Red Sea", Ui.Find<ComboBox>(Ui.Child<FormDiveSites>(main), "comboBoxLocation").Text);
				// The entry's combo holds exactly the new location and nothing else.
				Assert.Equal(new[] { "Red Sea" }, Ui.Find<ComboBox>(entry, "comboBoxLocation").Items.Cast<object>());
				Assert.Equal("1|Red Sea|Egypt", TestData.Scalar("SELECT DiverId || '|' || Location || '|' || Country FROM Locations_tab"));
				Close(entry);
			});
		}

		[Fact]
		public void DiveSitesOfTheChosenLocationAreListedAndAdded()
		{
			TestData.NewDataFolder();
			TwoLocations();
			Ui.Run(main =>
			{
				Ui.Menu(main, "Dive &Sites");
				FormDiveSites sites = Ui.Child<FormDiveSites>(main);
				ListBox list = Ui.Find<ListBox>(sites, "listDiveSites");
				Assert.Equal("Blue Hole", list.Items.Cast<DiveSite>().Single().Name);

				// Index 1 is Red Sea. A new site window takes its location from this choice.
				Ui.Find<ComboBox>(sites, "comboBoxLocation").SelectedIndex = 1;
				Ui.Click(sites, "buttonNew");
				FormDiveSite site = Ui.Child<FormDiveSite>(main);
				Assert.Equal("Red Sea", Ui.Find<ComboBox>(site, "comboBoxLocation").Text);
				Ui.Find<TextBox>(site, "textName").Text = "Thistlegorm";
				Ui.Click(site, "buttonOK");

				Assert.Equal(new[] { "Ras Mohammed", "Thistlegorm" }, list.Items.Cast<DiveSite>().Select(s => s.Name));
				// The new site is stored under Red Sea's id, 2.
				Assert.Equal(2L, TestData.Scalar("SELECT LocationId FROM DiveSites_tab WHERE Name='Thistlegorm'"));
			});
		}

		[Fact]
		public void EntryFormButtonsOpenTheWindowsAndItsSiteComboFollows()
		{
			TestData.NewDataFolder();
			TwoLocations();
			Ui.Run(main =>
			{
				frmDiveLogEntry entry = Ui.NewDive(main);
				Ui.Find<ComboBox>(entry, "comboBoxLocation").SelectedIndex = 1;
				ComboBox entrySites = Ui.Find<ComboBox>(entry, "comboBoxDiveSites");
				Assert.Equal(new[] { "Ras Mohammed" }, entrySites.Items.Cast<object>());

				Ui.Click(entry, "buttonDiveSites");
				FormDiveSites sites = Ui.Child<FormDiveSites>(main);
				Assert.Equal("Red Sea", Ui.Find<ComboBox>(sites, "comboBoxLocation").Text);
				Ui.Click(sites, "buttonNew");
				FormDiveSite site = Ui.Child<FormDiveSite>(main);
				Ui.Find<TextBox>(site, "textName").Text = "Abu Nuhas";
				Ui.Click(site, "buttonOK");
				// The entry's site combo refreshes at once and lists Abu Nuhas before Ras
				// Mohammed, in name order rather than the order added.
				Assert.Equal(new[] { "Abu Nuhas", "Ras Mohammed" }, entrySites.Items.Cast<object>());

				Ui.Click(entry, "buttonLocations");
				Assert.Equal(2, Ui.Find<ListView>(Ui.Child<formLocations>(main), "listLocations").Items.Count);
				Close(entry);
			});
		}

		[Fact]
		public void EditedLocationIsUpdatedNotAddedAndShowsItsStoredCountry()
		{
			TestData.NewDataFolder();
			// A set id and a stored country check that editing keeps id 4 and preselects Malta.
			TestData.Log("INSERT INTO Locations_tab (Id, DiverId, Location, State, Country) VALUES (4, 1, 'Gozo', '', 'Malta')");
			Ui.Run(main =>
			{
				Ui.Menu(main, "L&ocations");
				formLocations list = Ui.Child<formLocations>(main);
				Ui.Find<ListView>(list, "listLocations").Items[0].Selected = true;
				Ui.Click(list, "buttonEdit");
				formLocation edit = Ui.Child<formLocation>(main);
				ComboBox country = Ui.Find<ComboBox>(edit, "comboBoxCountry");
				Assert.Equal("Malta", country.SelectedItem.ToString());
				Ui.Find<TextBox>(edit, "textBoxState").Text = "Xlendi";
				Ui.Click(edit, "buttonOK");

				// The edit replaces the cached location instead of adding a second one.
				Assert.Equal(1, formMain.locations.Count);
				Assert.Equal("Xlendi", Ui.Find<ListView>(list, "listLocations").Items[0].SubItems[1].Text);
				Assert.Equal("4|Gozo|Xlendi|Malta", TestData.Scalar("SELECT Id || '|' || Location || '|' || State || '|' || Country FROM Locations_tab"));
			});
		}

		[Fact]
		public void ClosingWithoutOkAsksAndSavesOnlyOnYes()
		{
			TestData.NewDataFolder();
			Ui.Run(main =>
			{
				Ui.Menu(main, "L&ocations");
				// The first pass answers No and stores nothing. The second answers Yes and stores
				// a location named "Yes", so the join shows only that one.
				foreach (string answer in new[] { "No", "Yes" })
				{
					Ui.Click(Ui.Child<formLocations>(main), "buttonNew");
					formLocation edit = Ui.Child<formLocation>(main);
					Ui.Find<TextBox>(edit, "textLocation").Text = answer;
					List<Form> asked = Dialogs.Answer(edit.Close, answer);
					Assert.Equal("Save Location", asked[0].Text);
				}
				Assert.Equal("Yes", TestData.Scalar("SELECT group_concat(Location) FROM Locations_tab"));
				Assert.Equal(1, formMain.locations.Count);
			});
		}
	}
}
