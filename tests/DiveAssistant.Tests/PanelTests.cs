using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Selmerix.DiveAssistant;
using Xunit;

namespace DiveAssistant.Tests
{
	/// <summary>
	/// The entry form's panels, each through the form's own handlers on a dive that is saved with
	/// OK and opened again.
	/// </summary>
	public class PanelTests
	{
		private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

		private static formMain NewMain()
		{
			formMain main = new formMain();
			main.Show();
			return main;
		}

		/// <summary>A new dive as the dive log's New makes it, in a new entry form.</summary>
		private static frmDiveLogEntry NewDive(formMain main)
		{
			Dive dive = new Dive();
			dive.ID = Dives.getNextId();
			dive.DiverId = 1;
			dive.DiveNo = 1;
			return Show(main, new frmDiveLogEntry(null, false, dive));
		}

		private static frmDiveLogEntry Open(formMain main, int diveId)
		{
			return Show(main, new frmDiveLogEntry(null, true, new Dive(diveId)));
		}

		private static frmDiveLogEntry Show(formMain main, frmDiveLogEntry form)
		{
			form.MdiParent = main;
			form.Show();
			return form;
		}

		private static object Call(frmDiveLogEntry form, string method, params object[] args)
		{
			if (args.Length == 0)
				args = new object[] { null, EventArgs.Empty };
			return typeof(frmDiveLogEntry).GetMethod(method, Private).Invoke(form, args);
		}

		private static T Field<T>(frmDiveLogEntry form, string name)
		{
			return (T)typeof(frmDiveLogEntry).GetField(name, Private).GetValue(form);
		}

		private static void Type(frmDiveLogEntry form, string box, string text)
		{
			Field<TextBox>(form, box).Text = text;
		}

		private static void Select(frmDiveLogEntry form, string list, int row)
		{
			ListView listView = Field<ListView>(form, list);
			Control page = listView;
			while (!(page is TabPage))
				page = page.Parent;
			((TabControl)page.Parent).SelectedTab = (TabPage)page;
			listView.SelectedItems.Clear();
			listView.Items[row].Selected = true;
		}

		private static string[] Rows(frmDiveLogEntry form, string list)
		{
			ListView listView = Field<ListView>(form, list);
			string[] rows = new string[listView.Items.Count];
			for (int i = 0; i < rows.Length; i++)
			{
				rows[i] = "";
				foreach (ListViewItem.ListViewSubItem sub in listView.Items[i].SubItems)
					rows[i] += sub.Text + ";";
			}
			return rows;
		}

		private static int Save(frmDiveLogEntry form)
		{
			int id = Field<Dive>(form, "aDive").ID;
			Call(form, "buttonOK_Click");
			return id;
		}

		[Fact]
		public void DecoStopsAreAddedChangedAndKept()
		{
			TestData.NewDataFolder();
			TestData.Log("UPDATE Divers_tab SET Deco=1");
			using (formMain main = NewMain())
			{
				frmDiveLogEntry form = NewDive(main);
				Call(form, "menuItemDecoStopNew_Click");
				Type(form, "textBoxDecoStopDepth", "deep");
				Type(form, "textBoxDecoStopTime", "3");
				Call(form, "buttonDecoStopsOK_Click");
				Assert.True(Field<Panel>(form, "panelDecoStopEntry").Visible);
				Assert.Equal("", Field<TextBox>(form, "textBoxDecoStopDepth").Text);
				Type(form, "textBoxDecoStopDepth", "6");
				Call(form, "buttonDecoStopsOK_Click");
				Call(form, "menuItemDecoStopNew_Click");
				Type(form, "textBoxDecoStopDepth", "3");
				Type(form, "textBoxDecoStopTime", "5");
				Call(form, "buttonDecoStopsOK_Click");
				Call(form, "menuItemShowDeco_Click");
				Select(form, "listViewDecoStop", 0);
				Call(form, "listViewDecoStop_DoubleClick");
				Type(form, "textBoxDecoStopTime", "4");
				Call(form, "buttonDecoStopsOK_Click");
				int id = Save(form);

				form = Open(main, id);
				Assert.Equal(2, Rows(form, "listViewDecoStop").Length);
				Assert.EndsWith(";6;4;", Rows(form, "listViewDecoStop")[0]);
				Assert.EndsWith(";3;5;", Rows(form, "listViewDecoStop")[1]);
				Assert.Equal("6", Field<Label>(form, "labelDecoDepth").Text);
			}
		}

		[Fact]
		public void TanksAreKeptAndTheFirstFillsTheAirBoxes()
		{
			TestData.NewDataFolder();
			TestData.Log("UPDATE Divers_tab SET Gas=1");
			using (formMain main = NewMain())
			{
				frmDiveLogEntry form = NewDive(main);
				string[][] tanks = { new string[] { "200", "50", "12", "21", "79", "0" }, new string[] { "180", "70", "7", "32", "68", "0" } };
				foreach (string[] tank in tanks)
				{
					Call(form, "menuItemTanksNew_Click");
					Type(form, "textBoxTanksStart", tank[0]);
					Type(form, "textBoxTanksEnd", tank[1]);
					Type(form, "textBoxTanksSize", tank[2]);
					Type(form, "textBoxTanksO2", tank[3]);
					Type(form, "textBoxTanksN2", tank[4]);
					Type(form, "textBoxTanksHe", tank[5]);
					Call(form, "buttonCylinderOK_Click");
				}
				int id = Save(form);

				form = Open(main, id);
				Assert.Equal(2, Rows(form, "listViewAir").Length);
				Assert.EndsWith(";7;180;70;32;68;0;", Rows(form, "listViewAir")[1]);
				Assert.Equal("200", Field<TextBox>(form, "textAirStart").Text);
				Assert.Equal("12", Field<TextBox>(form, "textAirTankSize").Text);
			}
		}

		[Fact]
		public void ProfilePointsAreSortedByTimeStoredAndDrawn()
		{
			TestData.NewDataFolder();
			using (formMain main = NewMain())
			{
				frmDiveLogEntry form = NewDive(main);
				Call(form, "plotSurface_DoubleClick");
				foreach (string[] point in new string[][] { new string[] { "300", "18" }, new string[] { "0", "0" }, new string[] { "60", "9" } })
				{
					Call(form, "menuItem3_Click");
					Type(form, "textBoxProfileTime", point[0]);
					Type(form, "textBoxProfileDepth", point[1]);
					Call(form, "buttonProfileOK_Click");
				}
				Select(form, "listViewProfile", 1);
				Call(form, "menuItemUpdate_Click");
				Type(form, "textBoxProfileDepth", "10");
				Call(form, "buttonProfileOK_Click");
				Assert.Equal(new string[] { "0;0;", "60;10;", "300;18;" }, Rows(form, "listViewProfile"));
				Assert.Equal(new int[] { 0, 60, 300 }, (int[])Field<NPlot.LinePlot>(form, "lp").AbscissaData);
				int id = Save(form);
				Assert.Equal("0,0|60,10|300,18", new Dive(id).DiveProfile);

				form = Open(main, id);
				Call(form, "plotSurface_DoubleClick");
				Select(form, "listViewProfile", 0);
				Call(form, "menuItemDelete_Click");
				Assert.Equal(new float[] { 10, 18 }, (float[])Field<NPlot.LinePlot>(form, "lp").OrdinateData);
			}
		}

		[Fact]
		public void GpsPointsComeFromTheReceiverOrAreTyped()
		{
			TestData.NewDataFolder();
			Environment.SetEnvironmentVariable("GPS_POSITION", "-33.5,151.25");
			using (formMain main = NewMain())
			{
				frmDiveLogEntry form = NewDive(main);
				Field<TabControl>(form, "tabControl").SelectedTab = Field<TabPage>(form, "tabPageGPS");
				Call(form, "menuItemGPSNew_Click");
				Call(form, "buttonGetCoordinate_Click");
				Type(form, "textBoxComment", "entry");
				Call(form, "buttonOrganisationOK_Click");
				Call(form, "menuItemGPSNew_Click");
				Type(form, "textBoxLatitude", "-33.6");
				Type(form, "textBoxLongitude", "east");
				Call(form, "buttonOrganisationOK_Click");
				Assert.True(Field<Panel>(form, "panelGPSPoint").Visible);
				Type(form, "textBoxLongitude", "151.3");
				Call(form, "buttonOrganisationOK_Click");
				int id = Save(form);

				form = Open(main, id);
				Assert.Equal(new string[] { "-33.5;151.25;entry;", "-33.6;151.3;;" }, Rows(form, "listViewGPS"));
			}
			Environment.SetEnvironmentVariable("GPS_POSITION", null);
		}

		[Fact]
		public void PhotosAreAddedAndSteppedThroughScaled()
		{
			string folder = TestData.NewDataFolder();
			string reef = Path.Combine(folder, "reef.png"), wreck = Path.Combine(folder, "wreck.png");
			using (Bitmap image = new Bitmap(40, 20))
			{
				image.Save(reef);
				image.Save(wreck);
			}
			using (formMain main = NewMain())
			{
				frmDiveLogEntry form = NewDive(main);
				Call(form, "AddPhoto", reef);
				Call(form, "AddPhoto", wreck);
				int id = Save(form);

				form = Open(main, id);
				PictureBox picture = Field<PictureBox>(form, "pictureBoxPhoto");
				Assert.Equal("reef", Field<TextBox>(form, "textPhotoDescription").Text);
				Assert.Equal(picture.Size, picture.Image.Size);
				Call(form, "buttonNext_Click");
				Assert.Equal("wreck", Field<TextBox>(form, "textPhotoDescription").Text);
				Assert.False(Field<Button>(form, "buttonNext").Enabled);
				Call(form, "buttonLast_Click");
				Assert.Equal("reef", Field<TextBox>(form, "textPhotoDescription").Text);
			}
		}

		[Fact]
		public void KitTicksAreSavedWithTheDive()
		{
			TestData.NewDataFolder();
			TestData.Log("INSERT INTO DiveKit_tab (Id, DiverId, Type, Model, Brand) VALUES (1, 1, 'Regulator', 'MK25', 'Acme');" +
				"INSERT INTO DiveKit_tab (Id, DiverId, Type, Model, Brand) VALUES (2, 1, 'BCD', 'Hydros', 'Acme');" +
				"INSERT INTO DiveKit_tab (Id, DiverId, Type, Model, Brand) VALUES (3, 1, 'Computer', 'D5', 'Acme');" +
				"INSERT INTO DiveKit_tab (Id, DiverId, Type, Model, Brand) VALUES (4, 2, 'Fins', 'Jet', 'Acme');");
			using (formMain main = NewMain())
			{
				frmDiveLogEntry form = NewDive(main);
				Assert.Empty(Rows(form, "listViewKit"));
				Field<CheckBox>(form, "checkBoxKitShow").Checked = false;
				Assert.Equal(3, Rows(form, "listViewKit").Length);
				Field<ListView>(form, "listViewKit").Items[0].Checked = true;
				Field<ListView>(form, "listViewKit").Items[2].Checked = true;
				int id = Save(form);

				form = Open(main, id);
				Assert.Equal(new string[] { ";Regulator;MK25;Acme;", ";Computer;D5;Acme;" }, Rows(form, "listViewKit"));
				Assert.True(Field<ListView>(form, "listViewKit").Items[1].Checked);
			}
		}

		[Fact]
		public void StoredProfileIsParsedAndRewrittenInTimeOrder()
		{
			TestData.NewDataFolder();
			TestData.Log("INSERT INTO Dives_tab (Id, DiverId, DiveNo, DiveProfile) VALUES (1, 1, 1, '600,3|30,12.5|120,30|0,0')");
			using (formMain main = NewMain())
			{
				frmDiveLogEntry form = Open(main, 1);
				Assert.Equal(new string[] { "0;0;", "30;12.5;", "120;30;", "600;3;" }, Rows(form, "listViewProfile"));
				Save(form);
				Assert.Equal("0,0|30,12.5|120,30|600,3", new Dive(1).DiveProfile);
			}
		}

		[Fact]
		public void DeletingARecordPairedWithTheHandheldQueuesItsDelete()
		{
			TestData.NewDataFolder();
			TestData.Log("UPDATE Divers_tab SET Deco=1, Gas=1;" +
				"INSERT INTO Dives_tab (Id, DiverId, DiveNo) VALUES (1, 1, 1);" +
				"INSERT INTO DecoStops_tab VALUES (5, 1, 6, 3, '');INSERT INTO DecoStops_tab VALUES (6, 1, 3, 5, '');" +
				"INSERT INTO SynchronizeDecoStops_tab VALUES (5, 42, '');" +
				"INSERT INTO GasMixes_tab (Cylinder, DiveId, TankSize) VALUES (8, 1, '12');INSERT INTO SynchronizeGasMixes_tab VALUES (8, 17, '');");
			using (formMain main = NewMain())
			{
				frmDiveLogEntry form = Open(main, 1);
				Call(form, "menuItemShowDeco_Click");
				Select(form, "listViewDecoStop", 0);
				Call(form, "menuItemDecoStopDelete_Click");
				Select(form, "listViewDecoStop", 0);
				Call(form, "menuItemDecoStopDelete_Click");
				Call(form, "menuItemTanksShow_Click");
				Select(form, "listViewAir", 0);
				Call(form, "menuItemTanksDelete_Click");
				Assert.Empty(Rows(form, "listViewDecoStop"));
				Assert.Empty(Rows(form, "listViewAir"));
			}
			Assert.Equal(0L, TestData.Scalar("SELECT COUNT(*) FROM DecoStops_tab"));
			Assert.Equal(0L, TestData.Scalar("SELECT COUNT(*) FROM GasMixes_tab"));
			Assert.Equal(0L, TestData.Scalar("SELECT COUNT(*) FROM SynchronizeDecoStops_tab"));
			Assert.Equal("DecoStop 42,Air 17", TestData.Scalar("SELECT group_concat(Type || ' ' || ID) FROM Delete_tab"));
		}

		[Fact]
		public void KitLinksAreReplacedOnEachSave()
		{
			TestData.NewDataFolder();
			TestData.Log("INSERT INTO Dives_tab (Id, DiverId, DiveNo) VALUES (1, 1, 1);" +
				"INSERT INTO DiveKit_tab (Id, DiverId, Type) VALUES (1, 1, 'Regulator');INSERT INTO DiveKit_tab (Id, DiverId, Type) VALUES (2, 1, 'BCD');" +
				"INSERT INTO KitDive_tab (DiveId, KitId) VALUES (1, 1);INSERT INTO KitDive_tab (DiveId, KitId) VALUES (1, 2);" +
				"INSERT INTO KitDive_tab (DiveId, KitId) VALUES (2, 1)");
			using (formMain main = NewMain())
			{
				Save(Open(main, 1));
				Assert.Equal("1,2", TestData.Scalar("SELECT group_concat(KitId) FROM KitDive_tab WHERE DiveId=1"));

				frmDiveLogEntry form = Open(main, 1);
				Field<ListView>(form, "listViewKit").Items[0].Checked = false;
				Save(form);
			}
			Assert.Equal("2", TestData.Scalar("SELECT group_concat(KitId) FROM KitDive_tab WHERE DiveId=1"));
			Assert.Equal(1L, TestData.Scalar("SELECT COUNT(*) FROM KitDive_tab WHERE DiveId=2"));
		}
	}
}
