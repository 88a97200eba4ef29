using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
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
		/// <summary>
		/// The handlers and fields used here are private instance members, reached by reflection.
		/// </summary>
		private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

		private static frmDiveLogEntry Open(formMain main, int diveId)
		{
			// Reopens a stored dive by id in a new form under the main window, so the asserts see
			// what was saved.
			frmDiveLogEntry form = new frmDiveLogEntry(null, true, new Dive(diveId));
			form.MdiParent = main;
			form.Show();
			return form;
		}

		private static object Call(frmDiveLogEntry form, string method, params object[] args)
		{
			// With no arguments, the method is invoked as an event handler with a null sender and
			// empty event args.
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
			Ui.Find<TextBox>(form, box).Text = text;
		}

		/// <summary>Brings up the tab page that holds the named control, as a click on its tab does.</summary>
		private static void Tab(frmDiveLogEntry form, string name)
		{
			Control page = Ui.Find<Control>(form, name);
			// Walks up the parents to the TabPage holding the control. A control outside any tab
			// page would walk off to null.
			while (!(page is TabPage))
				page = page.Parent;
			((TabControl)page.Parent).SelectedTab = (TabPage)page;
		}

		private static void Select(frmDiveLogEntry form, string list, int row)
		{
			Tab(form, list);
			ListView listView = Ui.Find<ListView>(form, list);
			// Clears the old selection so that only the given row is selected.
			listView.SelectedItems.Clear();
			listView.Items[row].Selected = true;
		}

		private static string[] Rows(frmDiveLogEntry form, string list)
		{
			ListView listView = Ui.Find<ListView>(form, list);
			string[] rows = new string[listView.Items.Count];
			for (int i = 0; i < rows.Length; i++)
			{
				rows[i] = "";
				// Every sub-item is followed by ';', so a stop reads "10;6;4;" and an empty
				// comment leaves ";;" at the end.
				foreach (ListViewItem.ListViewSubItem sub in listView.Items[i].SubItems)
					rows[i] += sub.Text + ";";
			}
			return rows;
		}

		private static int Save(frmDiveLogEntry form)
		{
			int id = Field<Dive>(form, "aDive").ID;
			Ui.Click(form, "buttonOK");
			return id;
		}

		[Fact]
		public void DecoStopsAreAddedChangedAndKept()
		{
			TestData.NewDataFolder();
			// Another dive's stop 9: the form lists only the dive's stops, and new ones follow it.
			TestData.Log("UPDATE Divers_tab SET Deco=1;INSERT INTO DecoStops_tab VALUES (9, 7, 4.5, 1, '')");
			Ui.Run(main =>
			{
				frmDiveLogEntry form = Ui.NewDive(main);
				Call(form, "menuItemDecoStopNew_Click");
				// "deep" is not a number. OK keeps the entry panel open and clears the depth box.
				Type(form, "textBoxDecoStopDepth", "deep");
				Type(form, "textBoxDecoStopTime", "3");
				Ui.Click(form, "buttonDecoStopsOK");
				Assert.True(Ui.Find<Panel>(form, "panelDecoStopEntry").Visible);
				Assert.Equal("", Ui.Find<TextBox>(form, "textBoxDecoStopDepth").Text);
				Type(form, "textBoxDecoStopDepth", "6");
				Ui.Click(form, "buttonDecoStopsOK");
				Call(form, "menuItemDecoStopNew_Click");
				Type(form, "textBoxDecoStopDepth", "3");
				Type(form, "textBoxDecoStopTime", "5");
				Ui.Click(form, "buttonDecoStopsOK");
				Call(form, "menuItemShowDeco_Click");
				Select(form, "listViewDecoStop", 0);
				Call(form, "listViewDecoStop_DoubleClick");
				Type(form, "textBoxDecoStopTime", "4");
				Ui.Click(form, "buttonDecoStopsOK");
				int id = Save(form);

				form = Open(main, id);
				// Ids 10 and 11 follow the other dive's stop 9. The edit changed the first stop's
				// time from 3 to 4, and 6 shows as the deco depth.
				Assert.Equal(new string[] { "10;6;4;", "11;3;5;" }, Rows(form, "listViewDecoStop"));
				Assert.Equal("6", Ui.Find<Label>(form, "labelDecoDepth").Text);
			});
		}

		[Fact]
		public void TanksAreKeptAndTheFirstFillsTheAirBoxes()
		{
			TestData.NewDataFolder();
			TestData.Log("UPDATE Divers_tab SET Gas=1");
			Ui.Run(main =>
			{
				frmDiveLogEntry form = Ui.NewDive(main);
				Tab(form, "panelCylinder");
				// Per tank: start, end, size, O2, N2, He. Only the first tank fills the air boxes.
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
					Ui.Click(form, "buttonCylinderOK");
				}
				int id = Save(form);

				form = Open(main, id);
				Assert.Equal(2, Rows(form, "listViewAir").Length);
				// The list shows size before start and end, a different order from the entry
				// boxes.
				Assert.EndsWith(";7;180;70;32;68;0;", Rows(form, "listViewAir")[1]);
				Assert.Equal("200", Ui.Find<TextBox>(form, "textAirStart").Text);
				Assert.Equal("12", Ui.Find<TextBox>(form, "textAirTankSize").Text);
			});
		}

		[Fact]
		public void ProfilePointsAreSortedByTimeStoredAndDrawn()
		{
			TestData.NewDataFolder();
			Ui.Run(main =>
			{
				frmDiveLogEntry form = Ui.NewDive(main);
				Tab(form, "panelProfile");
				Call(form, "plotSurface_DoubleClick");
				// The points are entered out of time order; both the list and the plot come out
				// sorted by time.
				foreach (string[] point in new string[][] { new string[] { "300", "18" }, new string[] { "0", "0" }, new string[] { "60", "9" } })
				{
					Call(form, "menuItem3_Click");
					Type(form, "textBoxProfileTime", point[0]);
					Type(form, "textBoxProfileDepth", point[1]);
					Ui.Click(form, "buttonProfileOK");
				}
				// After sorting, row 1 is the 60 s point; its depth changes from 9 to 10.
				Select(form, "listViewProfile", 1);
				Call(form, "menuItemUpdate_Click");
				Type(form, "textBoxProfileDepth", "10");
				Ui.Click(form, "buttonProfileOK");
				Assert.Equal(new string[] { "0;0;", "60;10;", "300;18;" }, Rows(form, "listViewProfile"));
				Assert.Equal(new int[] { 0, 60, 300 }, (int[])Field<NPlot.LinePlot>(form, "profileLine").AbscissaData);
				int id = Save(form);
				// The profile is stored as time,depth pairs joined by '|', in time order.
				Assert.Equal("0,0|60,10|300,18", new Dive(id).DiveProfile);

				form = Open(main, id);
				Call(form, "plotSurface_DoubleClick");
				Select(form, "listViewProfile", 0);
				Call(form, "menuItemDelete_Click");
				// Deleting row 0 (time 0) leaves depths 10 and 18 on the plot.
				Assert.Equal(new float[] { 10, 18 }, (float[])Field<NPlot.LinePlot>(form, "profileLine").OrdinateData);
			});
		}

		[Fact]
		public void GpsPointsComeFromTheReceiverOrAreTyped()
		{
			TestData.NewDataFolder();
			// The receiver's position is read from GPS_POSITION; it is cleared after the run so
			// later tests do not see it.
			Environment.SetEnvironmentVariable("GPS_POSITION", "-33.5,151.25");
			Ui.Run(main =>
			{
				frmDiveLogEntry form = Ui.NewDive(main);
				Tab(form, "panelGPSPoint");
				Call(form, "menuItemGPSNew_Click");
				Ui.Click(form, "buttonGetCoordinate");
				Type(form, "textBoxComment", "entry");
				Ui.Click(form, "buttonGPSPointOK");
				Call(form, "menuItemGPSNew_Click");
				Type(form, "textBoxLatitude", "-33.6");
				// "east" is not a number, so OK keeps the panel open until a valid longitude is
				// typed.
				Type(form, "textBoxLongitude", "east");
				Ui.Click(form, "buttonGPSPointOK");
				Assert.True(Ui.Find<Panel>(form, "panelGPSPoint").Visible);
				Type(form, "textBoxLongitude", "151.3");
				Ui.Click(form, "buttonGPSPointOK");
				int id = Save(form);

				form = Open(main, id);
				Assert.Equal(new string[] { "-33.5;151.25;entry;", "-33.6;151.3;;" }, Rows(form, "listViewGPS"));
			});
			Environment.SetEnvironmentVariable("GPS_POSITION", null);
		}

		[Fact]
		public void PhotosAreAddedAndSteppedThroughScaled()
		{
			string folder = TestData.NewDataFolder();
			string reef = Path.Combine(folder, "reef.png"), wreck = Path.Combine(folder, "wreck.png");
			// The images are 40×20. Each photo's description is its file name without the
			// extension.
			using (Bitmap image = new Bitmap(40, 20))
			{
				image.Save(reef);
				image.Save(wreck);
			}
			Ui.Run(main =>
			{
				frmDiveLogEntry form = Ui.NewDive(main);
				Call(form, "AddPhoto", reef);
				Call(form, "AddPhoto", wreck);
				int id = Save(form);

				form = Open(main, id);
				// buttonNext sits on the photo page, so this brings that page up.
				Tab(form, "buttonNext");
				PictureBox picture = Ui.Find<PictureBox>(form, "pictureBoxPhoto");
				Assert.Equal("reef", Ui.Find<TextBox>(form, "textPhotoDescription").Text);
				// The shown image is scaled to the picture box's size, not kept at 40×20.
				Assert.Equal(picture.Size, picture.Image.Size);
				Ui.Click(form, "buttonNext");
				Assert.Equal("wreck", Ui.Find<TextBox>(form, "textPhotoDescription").Text);
				// On the last photo, Next is disabled.
				Assert.False(Ui.Find<Button>(form, "buttonNext").Enabled);
				// From the second photo, buttonLast shows reef again.
				Ui.Click(form, "buttonLast");
				Assert.Equal("reef", Ui.Find<TextBox>(form, "textPhotoDescription").Text);
			});
		}

		[Fact]
		public void KitTicksAreSavedWithTheDive()
		{
			TestData.NewDataFolder();
			// Diver 2's Fins and dive 9's link to kit 1 must stay untouched. Diver 1 owns three
			// items.
			TestData.Log("INSERT INTO DiveKit_tab (Id, DiverId, Type, Model, Brand) VALUES (1, 1, 'Regulator', 'MK25', 'Acme');" +
				"INSERT INTO DiveKit_tab (Id, DiverId, Type, Model, Brand) VALUES (2, 1, 'BCD', 'Hydros', 'Acme');" +
				"INSERT INTO DiveKit_tab (Id, DiverId, Type, Model, Brand) VALUES (3, 1, 'Computer', 'D5', 'Acme');" +
				"INSERT INTO DiveKit_tab (Id, DiverId, Type, Model, Brand) VALUES (4, 2, 'Fins', 'Jet', 'Acme');" +
				"INSERT INTO KitDive_tab (DiveId, KitId) VALUES (9, 1);");
			Ui.Run(main =>
			{
				frmDiveLogEntry form = Ui.NewDive(main);
				// With checkBoxKitShow ticked, a new dive's list is empty. Unticked, it lists
				// diver 1's three items and not diver 2's.
				Assert.Empty(Rows(form, "listViewKit"));
				Ui.Find<CheckBox>(form, "checkBoxKitShow").Checked = false;
				Assert.Equal(3, Rows(form, "listViewKit").Length);
				Ui.Find<ListView>(form, "listViewKit").Items[0].Checked = true;
				Ui.Find<ListView>(form, "listViewKit").Items[2].Checked = true;
				int id = Save(form);

				form = Open(main, id);
				// On reopening, only the ticked items are listed, in id order, and they are shown
				// ticked.
				Assert.Equal(new string[] { ";Regulator;MK25;Acme;", ";Computer;D5;Acme;" }, Rows(form, "listViewKit"));
				Assert.True(Ui.Find<ListView>(form, "listViewKit").Items[1].Checked);

				// Saving again stores the links anew: the kept one once, the unticked one not,
				// another dive's untouched.
				Ui.Find<ListView>(form, "listViewKit").Items[0].Checked = false;
				Save(form);
				// Only kit 3 stays linked to this dive, once.
				Assert.Equal("3", TestData.Scalar("SELECT group_concat(KitId) FROM KitDive_tab WHERE DiveId=" + id));
				Assert.Equal(1L, TestData.Scalar("SELECT COUNT(*) FROM KitDive_tab WHERE DiveId=9"));
			});
		}

		[Fact]
		public void StoredProfileIsParsedAndRewrittenInTimeOrder()
		{
			TestData.NewDataFolder();
			// The stored profile is out of time order and holds a decimal depth.
			TestData.Log("INSERT INTO Dives_tab (Id, DiverId, DiveNo, DiveProfile) VALUES (1, 1, 1, '600,3|30,12.5|120,30|0,0')");
			Ui.Run(main =>
			{
				frmDiveLogEntry form = Open(main, 1);
				Assert.Equal(new string[] { "0;0;", "30;12.5;", "120;30;", "600;3;" }, Rows(form, "listViewProfile"));
				Save(form);
				Assert.Equal("0,0|30,12.5|120,30|600,3", new Dive(1).DiveProfile);

				// The stored depths keep a decimal point where the culture writes a comma.
				CultureInfo culture = Thread.CurrentThread.CurrentCulture;
				Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
				try
				{
					form = Open(main, 1);
					// Under de-DE the list shows 12,5, while the stored string keeps 12.5.
					Assert.Equal("30;12,5;", Rows(form, "listViewProfile")[1]);
					Save(form);
					Assert.Equal("0,0|30,12.5|120,30|600,3", new Dive(1).DiveProfile);
				}
				finally
				{
					Thread.CurrentThread.CurrentCulture = culture;
				}
			});
		}

		[Fact]
		public void DeletingARecordPairedWithTheHandheldQueuesItsDelete()
		{
			TestData.NewDataFolder();
			// Stop 5 is paired with handheld id 42 and tank 8 with 17. Stop 6 has no pairing, so
			// it queues no delete.
			TestData.Log("UPDATE Divers_tab SET Deco=1, Gas=1;" +
				"INSERT INTO Dives_tab (Id, DiverId, DiveNo) VALUES (1, 1, 1);" +
				"INSERT INTO DecoStops_tab VALUES (5, 1, 6, 3, '');INSERT INTO DecoStops_tab VALUES (6, 1, 3, 5, '');" +
				"INSERT INTO SynchronizeDecoStops_tab VALUES (5, 42, '');" +
				"INSERT INTO GasMixes_tab (Cylinder, DiveId, TankSize) VALUES (8, 1, '12');INSERT INTO SynchronizeGasMixes_tab VALUES (8, 17, '');");
			Ui.Run(main =>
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
			});
			// These checks run after the UI has closed.
			Assert.Equal(0L, TestData.Scalar("SELECT COUNT(*) FROM DecoStops_tab"));
			Assert.Equal(0L, TestData.Scalar("SELECT COUNT(*) FROM GasMixes_tab"));
			Assert.Equal(0L, TestData.Scalar("SELECT COUNT(*) FROM SynchronizeDecoStops_tab"));
			// Delete_tab queues the handheld ids under the types "DecoStop" and "Air", not the
			// desktop ids.
			Assert.Equal("DecoStop 42,Air 17", TestData.Scalar("SELECT group_concat(Type || ' ' || ID) FROM Delete_tab"));
		}
	}
}
