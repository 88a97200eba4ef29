using System;
using System.Linq;
using System.Windows.Forms;
using Selmerix.DiveAssistant;
using Xunit;

namespace DiveAssistant.Tests
{
	public class LocationTests
	{
		[Fact]
		public void NewLocationShowsAtOnceInEveryOpenList()
		{
			TestData.NewDataFolder();
			Ui.Run(main =>
			{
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
				Assert.Equal("1|Red Sea|Egypt", TestData.Scalar("SELECT DiverId || '|' || Location || '|' || Country FROM Locations_tab"));
			});
		}

		[Fact]
		public void DiveSitesOfTheChosenLocationAreListedAndAdded()
		{
			TestData.NewDataFolder();
			TestData.Log("INSERT INTO Locations_tab (Id, DiverId, Location) VALUES (1, 1, 'Malta'), (2, 1, 'Red Sea');" +
				"INSERT INTO DiveSites_tab (Id, LocationId, Name) VALUES (1, 1, 'Blue Hole'), (2, 2, 'Ras Mohammed');");
			Ui.Run(main =>
			{
				Ui.Menu(main, "Dive &Sites");
				FormDiveSites sites = Ui.Child<FormDiveSites>(main);
				ListBox list = Ui.Find<ListBox>(sites, "listDiveSites");
				Assert.Equal("Blue Hole", list.Items.Cast<DiveSite>().Single().Name);

				Ui.Find<ComboBox>(sites, "comboBoxLocation").SelectedIndex = 1;
				Ui.Click(sites, "buttonNew");
				FormDiveSite site = Ui.Child<FormDiveSite>(main);
				Assert.Equal("Red Sea", Ui.Find<ComboBox>(site, "comboBoxLocation").Text);
				Ui.Find<TextBox>(site, "textName").Text = "Thistlegorm";
				Ui.Click(site, "buttonOK");

				Assert.Equal(new[] { "Ras Mohammed", "Thistlegorm" }, list.Items.Cast<DiveSite>().Select(s => s.Name));
				Assert.Equal(2L, TestData.Scalar("SELECT LocationId FROM DiveSites_tab WHERE Name='Thistlegorm'"));
			});
		}

		[Fact]
		public void EditedLocationIsUpdatedNotAddedAndShowsItsStoredCountry()
		{
			TestData.NewDataFolder();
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
				foreach (string answer in new[] { "No", "Yes" })
				{
					Ui.Click(Ui.Child<formLocations>(main), "buttonNew");
					formLocation edit = Ui.Child<formLocation>(main);
					Ui.Find<TextBox>(edit, "textLocation").Text = answer;
					Func<string> asked = Ui.Answer(answer);
					edit.Close();
					Assert.Equal("Save Location", asked());
				}
				Assert.Equal("Yes", TestData.Scalar("SELECT group_concat(Location) FROM Locations_tab"));
				Assert.Equal(1, formMain.locations.Count);
			});
		}
	}
}
