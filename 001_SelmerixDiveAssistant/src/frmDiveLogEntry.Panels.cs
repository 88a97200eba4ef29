/*
 * Drives edit panels over the dive in aDive. Each list panel opens an entry panel through a New or
 * Update menu. The entry panel's OK handler parses the boxes, creates the record when the matching
 * field (pDecoStop, pTank, pProfilePoint, pCoordinate) is null, writes the values and rebuilds the
 * list. Those fields carry the record being edited from the menu handler to the OK handler, so New
 * must null them before showing the entry panel. In this code, profile points live in the profile
 * list's item Tags, which ReloadProfileChart sorts and turns into chart data. Photos are stepped
 * through by photoIndex, and kit links follow the kit list's check boxes, with isKitLoading muting
 * the check handler while the list is rebuilt.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GeoFramework;
using GeoFramework.Gps;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// The entry form's panels: deco stops, tanks, the depth profile and its chart, GPS points,
	/// photos and the kit used. Each panel edits one of the dive's collections in memory; saving
	/// the dive stores them (the kit through SaveKit, the profile as Dive.DiveProfile). A deleted
	/// deco stop, tank or GPS point is removed from its table at once.
	/// </summary>
	public partial class frmDiveLogEntry
	{
		/// <summary>
		/// Makes the panel visible and raises it over the overlapping panels before focusing, since
		/// a hidden control cannot take the focus.
		/// </summary>
		private void ShowPanel(Panel panel, Control first)
		{
			panel.Visible = true;
			panel.BringToFront();
			first.Focus();
		}

		/// <summary>
		/// A blank or non-numeric box is cleared and given the focus, as the form's Leave
		/// handlers do, and false returned.
		/// </summary>
		private bool ParseNumber(TextBox box, out double number)
		{
			// Double.TryParse reads the text in the current culture, so "3.5" gives 3.5 in a
			// culture using a decimal point, while "abc" fails and empties the box.
			if (Double.TryParse(box.Text, out number))
				return true;
			box.Focus();
			box.Text = "";
			return false;
		}

		private bool ParseNumber(TextBox box, out int number)
		{
			// The integer overload rejects "12.5" as well as "abc", so a time with a fraction is
			// cleared rather than rounded.
			if (Int32.TryParse(box.Text, out number))
				return true;
			box.Focus();
			box.Text = "";
			return false;
		}

		private void textAirEnd_Leave(object sender, System.EventArgs e)
		{
			// The text goes into the dive unparsed, so whatever is typed is stored.
			this.aDive.PressureEnd = this.textAirEnd.Text;
		}

		private void textAirTankSize_Leave(object sender, System.EventArgs e)
		{
			this.aDive.TankSize = this.textAirTankSize.Text;
		}

		// Deco stops

		private void ShowDecoStop(int i)
		{
			// An index at or past the end, such as 3 with three stops (0 to 2), blanks both labels
			// instead of reading a stop.
			if (i < aDive.decostops.Count)
			{
				DecoStop decoStop = aDive.decostops.getDecoStop(i);
				this.labelDecoDepth.Text = decoStop.Depth.ToString();
				this.labelDecoTime.Text = decoStop.Time.ToString();
			}
			else
			{
				this.labelDecoDepth.Text = "";
				this.labelDecoTime.Text = "";
			}
		}

		private void contextMenuDecoStopShow_Popup(object sender, System.EventArgs e)
		{
		}

		private void menuItemShowDeco_Click(object sender, System.EventArgs e)
		{
			ShowPanel(panelDecoStops, listViewDecoStop);
		}

		private void vScrollBarDecoStop_ValueChanged(object sender, System.EventArgs e)
		{
			ShowDecoStop(vScrollBarDecoStop.Value);
		}

		private void listViewDecoStop_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listViewDecoStop.SelectedIndices.Count > 0)
				vScrollBarDecoStop.Value = listViewDecoStop.SelectedIndices[0];
		}

		private void contextMenuDecoStop_Popup(object sender, System.EventArgs e)
		{
			// Update and Delete need a selected row; their handlers check again because
			// double-click reaches Update without this menu.
			menuItemDecoStopUpdate.Enabled = listViewDecoStop.SelectedItems.Count > 0;
			menuItemDecoStopDelete.Enabled = listViewDecoStop.SelectedItems.Count > 0;
		}

		private void menuItemDecoStopNew_Click(object sender, System.EventArgs e)
		{
			// A null pDecoStop tells buttonDecoStopsOK_Click to create a new stop instead of
			// changing one.
			pDecoStop = null;
			textBoxDecoStopDepth.Text = "";
			textBoxDecoStopTime.Text = "";
			ShowPanel(panelDecoStopEntry, textBoxDecoStopDepth);
		}

		private void menuItemDecoStopUpdate_Click(object sender, System.EventArgs e)
		{
			if (listViewDecoStop.SelectedItems.Count == 0)
				return;
			// The row's Tag holds the DecoStop, which the OK handler then changes in place.
			pDecoStop = (DecoStop)listViewDecoStop.SelectedItems[0].Tag;
			textBoxDecoStopDepth.Text = pDecoStop.Depth.ToString();
			textBoxDecoStopTime.Text = pDecoStop.Time.ToString();
			ShowPanel(panelDecoStopEntry, textBoxDecoStopDepth);
		}

		private void listViewDecoStop_DoubleClick(object sender, System.EventArgs e)
		{
			menuItemDecoStopUpdate_Click(sender, e);
		}

		private void menuItemDecoStopDelete_Click(object sender, System.EventArgs e)
		{
			if (listViewDecoStop.SelectedItems.Count == 0)
				return;
			// After the delete the labels are refreshed at the scroll bar's current value, which
			// may now be past the end and so blanks them.
			aDive.decostops.DeleteDecoStop(((DecoStop)listViewDecoStop.SelectedItems[0].Tag).ID);
			ListDecoStops();
			ShowDecoStop(vScrollBarDecoStop.Value);
		}

		private void buttonDecoStopsOK_Click(object sender, System.EventArgs e)
		{
			double depth;
			int time;
			// Because of short-circuiting, a bad depth stops before the time is parsed; the first
			// bad box is cleared and focused, nothing changes and the panel stays open.
			if (!ParseNumber(textBoxDecoStopDepth, out depth) || !ParseNumber(textBoxDecoStopTime, out time))
				return;
			if (pDecoStop == null)
			{
				// The new stop is added to the dive before its values are set; pDecoStop keeps the
				// reference, so the assignments below fill the added stop.
				pDecoStop = new DecoStop(-1, aDive.ID);
				pDecoStop.ProvideNewID(DecoStops.getNextId());
				aDive.decostops.Add(pDecoStop);
			}
			// The depth is parsed as double and narrowed to float for the stop.
			pDecoStop.Depth = (float)depth;
			pDecoStop.Time = time;
			panelDecoStopEntry.Visible = false;
			ListDecoStops();
			ShowDecoStop(vScrollBarDecoStop.Value);
		}

		private void buttonDecoStopsCancel_Click(object sender, System.EventArgs e)
		{
			panelDecoStopEntry.Visible = false;
		}

		private void buttonDecoStopsClose_Click(object sender, System.EventArgs e)
		{
			panelDecoStopEntry.Visible = false;
			panelDecoStops.Visible = false;
		}

		// Tanks

		/// <summary>
		/// Shows tank i in the single-tank boxes.
		/// </summary>
		private void ShowTank(int i)
		{
			// Unlike ShowDecoStop, an index past the end leaves the boxes as they were.
			if (i < aDive.tanks.Count)
			{
				Tank tank = aDive.tanks.getTank(i);
				// The Leave handlers of textAirTankSize and textAirEnd copy their text into aDive,
				// so a tank shown here reaches the dive's own fields once the user leaves those
				// boxes.
				this.textAirTankSize.Text = tank.Size;
				this.textAirStart.Text = tank.PressureStart;
				this.textAirEnd.Text = tank.PressureEnd;
			}
		}

		private void contextMenuTanksShow_Popup(object sender, System.EventArgs e)
		{
		}

		private void menuItemTanksShow_Click(object sender, System.EventArgs e)
		{
			ShowPanel(panelCylinders, listViewAir);
		}

		private void vScrollBarGas_ValueChanged(object sender, System.EventArgs e)
		{
			ShowTank(vScrollBarGas.Value);
		}

		private void contextMenuTanks_Popup(object sender, System.EventArgs e)
		{
			menuItemTanksUpdate.Enabled = listViewAir.SelectedItems.Count > 0;
			menuItemTanksDelete.Enabled = listViewAir.SelectedItems.Count > 0;
		}

		private void menuItemTanksNew_Click(object sender, System.EventArgs e)
		{
			pTank = null;
			textBoxTanksStart.Text = "";
			textBoxTanksEnd.Text = "";
			textBoxTanksSize.Text = "";
			textBoxTanksO2.Text = "";
			textBoxTanksN2.Text = "";
			textBoxTanksHe.Text = "";
			ShowPanel(panelCylinder, textBoxTanksStart);
		}

		private void menuItemTanksUpdate_Click(object sender, System.EventArgs e)
		{
			if (listViewAir.SelectedIndices.Count == 0)
				return;
			// ListTanks lists the tanks in their order, so the row is the tank's place.
			pTank = aDive.tanks.getTank(listViewAir.SelectedIndices[0]);
			textBoxTanksStart.Text = pTank.PressureStart;
			textBoxTanksEnd.Text = pTank.PressureEnd;
			textBoxTanksSize.Text = pTank.Size;
			textBoxTanksO2.Text = pTank.O2;
			textBoxTanksN2.Text = pTank.N2;
			textBoxTanksHe.Text = pTank.He;
			ShowPanel(panelCylinder, textBoxTanksStart);
		}

		private void listViewAir_DoubleClick(object sender, System.EventArgs e)
		{
			menuItemTanksUpdate_Click(sender, e);
		}

		private void menuItemTanksDelete_Click(object sender, System.EventArgs e)
		{
			if (listViewAir.SelectedIndices.Count == 0)
				return;
			// The tank is found by the row's index, as in Update; the single-tank boxes are not
			// refreshed here.
			aDive.tanks.DeleteTank(aDive.tanks.getTank(listViewAir.SelectedIndices[0]));
			ListTanks();
		}

		private void buttonCylinderOK_Click(object sender, System.EventArgs e)
		{
			double number;
			// Blank boxes are allowed; any other box must parse as a number, and the first that
			// fails is cleared and focused and nothing is saved. The typed text is what gets
			// stored, so "2e2" passes the check and is kept as "2e2", not "200".
			foreach (TextBox box in new TextBox[] { textBoxTanksStart, textBoxTanksEnd, textBoxTanksSize, textBoxTanksO2, textBoxTanksN2, textBoxTanksHe })
				if (box.Text != "" && !ParseNumber(box, out number))
					return;
			if (pTank == null)
			{
				// A new tank is added to the dive before its fields are written; pTank keeps the
				// reference for the assignments below.
				pTank = new Tank(-1, aDive.ID);
				pTank.ProvideNewID(Tanks.getNextId());
				aDive.tanks.Add(pTank);
			}
			pTank.PressureStart = textBoxTanksStart.Text;
			pTank.PressureEnd = textBoxTanksEnd.Text;
			pTank.Size = textBoxTanksSize.Text;
			pTank.O2 = textBoxTanksO2.Text;
			pTank.N2 = textBoxTanksN2.Text;
			pTank.He = textBoxTanksHe.Text;
			panelCylinder.Visible = false;
			ListTanks();
			ShowTank(vScrollBarGas.Value);
		}

		/// <summary>
		/// Cancel hides the entry panel without touching pTank or the dive.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			panelCylinder.Visible = false;
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			panelCylinder.Visible = false;
			panelCylinders.Visible = false;
		}

		// Depth profile

		/// <summary>
		/// Puts profileLine, the dive's profile, alone on the chart, with the axis labels of the
		/// dive's unit.
		/// </summary>
		private void LoadProfileChart()
		{
			// Mono widens the anchored chart twice when it scales the form to its font, so it is
			// fitted to the page again here, after that scaling.
			plotSurface.Size = tabPageProfile.ClientSize - new Size(plotSurface.Left + 8, plotSurface.Top + 8);
			// With a tab page of 400×300 and the chart at (10,20), the size above is 382×272,
			// which leaves 8 pixels right and below. Clear also removes profileLine, so it is
			// added back; its data comes from ReloadProfileChart.
			plotSurface.Clear();
			plotSurface.Add(profileLine);
			plotSurface.XAxis1.Label = "Time (seconds)";
			if (radioButtonUnitMetric.Checked)
			{
				plotSurface.YAxis1.Label = "Depth (metres)";
			}
			else
			{
				plotSurface.YAxis1.Label = "Depth (feet)";
			}
		}

		/// <summary>
		/// Sorts the profile list with lvwColumnSorter and draws its points, depth against time.
		/// </summary>
		private void ReloadProfileChart()
		{
			// Sorted here, as ListView.Sort does nothing before the list's window exists.
			ListViewItem[] items = new ListViewItem[listViewProfile.Items.Count];
			// The items are copied out, sorted and put back in sorted order, so the list and the
			// chart share one order.
			listViewProfile.Items.CopyTo(items, 0);
			Array.Sort(items, lvwColumnSorter);
			listViewProfile.Items.Clear();
			listViewProfile.Items.AddRange(items);
			// The two arrays are parallel: time x pairs with depth x. An empty list gives empty
			// arrays and an empty line.
			int[] times = new int[listViewProfile.Items.Count];
			float[] depths = new float[listViewProfile.Items.Count];
			for (int x = 0; x < listViewProfile.Items.Count; x++)
			{
				ProfilePoint profilePoint = (ProfilePoint)listViewProfile.Items[x].Tag;
				times[x] = profilePoint.Time;
				depths[x] = profilePoint.Depth;
			}
			// Assigning the data does not repaint the chart; Refresh below does.
			profileLine.AbscissaData = times;
			profileLine.OrdinateData = depths;
			plotSurface.Refresh();
		}

		private void plotSurface_DoubleClick(object sender, System.EventArgs e)
		{
			ShowPanel(panelProfile, listViewProfile);
		}

		private void contextMenuProfile_Popup(object sender, System.EventArgs e)
		{
			menuItemUpdate.Enabled = listViewProfile.SelectedItems.Count > 0;
			menuItemDelete.Enabled = listViewProfile.SelectedItems.Count > 0;
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			pProfilePoint = null;
			textBoxProfileTime.Text = "";
			textBoxProfileDepth.Text = "";
			ShowPanel(panelProfilePoint, textBoxProfileTime);
		}

		private void menuItemUpdate_Click(object sender, System.EventArgs e)
		{
			if (listViewProfile.SelectedItems.Count == 0)
				return;
			pProfilePoint = (ProfilePoint)listViewProfile.SelectedItems[0].Tag;
			textBoxProfileTime.Text = pProfilePoint.Time.ToString();
			textBoxProfileDepth.Text = pProfilePoint.Depth.ToString();
			ShowPanel(panelProfilePoint, textBoxProfileTime);
		}

		private void listViewProfile_DoubleClick(object sender, System.EventArgs e)
		{
			menuItemUpdate_Click(sender, e);
		}

		private void menuItemDelete_Click(object sender, System.EventArgs e)
		{
			if (listViewProfile.SelectedItems.Count == 0)
				return;
			// Removing the row also drops its ProfilePoint, since here the list is where the
			// points are kept.
			listViewProfile.Items.Remove(listViewProfile.SelectedItems[0]);
			ReloadProfileChart();
		}

		private void buttonProfileOK_Click(object sender, System.EventArgs e)
		{
			int time;
			double depth;
			if (!ParseNumber(textBoxProfileTime, out time) || !ParseNumber(textBoxProfileDepth, out depth))
				return;

			// The row being edited is found by its Tag. For New, pProfilePoint is null and no row
			// built here has a null Tag, so a new point and row are made. The same happens if the
			// edited row was removed while the panel was open.
			ListViewItem li = null;
			foreach (ListViewItem item in listViewProfile.Items)
				if (item.Tag == pProfilePoint)
					li = item;
			if (li == null)
			{
				pProfilePoint = new ProfilePoint();
				// The row gets two cells, time and depth, whose text is set below.
				li = new ListViewItem("");
				li.SubItems.Add("");
				li.Tag = pProfilePoint;
				listViewProfile.Items.Add(li);
			}
			pProfilePoint.Time = time;
			pProfilePoint.Depth = (float)depth;
			// The cells show the stored values' ToString, so a typed depth of "2.50" appears as
			// "2.5".
			li.Text = pProfilePoint.Time.ToString();
			li.SubItems[1].Text = pProfilePoint.Depth.ToString();
			panelProfilePoint.Visible = false;
			ReloadProfileChart();
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			panelProfilePoint.Visible = false;
		}

		private void buttonProfileClose_Click(object sender, System.EventArgs e)
		{
			panelProfilePoint.Visible = false;
			panelProfile.Visible = false;
		}

		// GPS points

		private void LoadGPS()
		{
			// The list is rebuilt from aDive.gps in collection order, each row tagged with its
			// coordinate for Update and Delete.
			listViewGPS.Items.Clear();
			for (int x = 0; x < aDive.gps.Count; x++)
			{
				GPSCoordinate coordinate = aDive.gps.getCoordinate(x);
				ListViewItem listItem = new ListViewItem(coordinate.Latitude);
				listItem.SubItems.Add(coordinate.Longitude);
				listItem.SubItems.Add(coordinate.Comment);
				listItem.Tag = coordinate;
				listViewGPS.Items.Add(listItem);
			}
		}

		private void contextMenuGPS_Popup(object sender, System.EventArgs e)
		{
			menuItemGPSUpdate.Enabled = listViewGPS.SelectedItems.Count > 0;
			menuItemGPSDelete.Enabled = listViewGPS.SelectedItems.Count > 0;
		}

		private void menuItemGPSNew_Click(object sender, System.EventArgs e)
		{
			pCoordinate = null;
			textBoxLongitude.Text = "";
			textBoxLatitude.Text = "";
			textBoxComment.Text = "";
			ShowPanel(panelGPSPoint, textBoxLongitude);
		}

		private void menuItemGPSUpdate_Click(object sender, System.EventArgs e)
		{
			if (listViewGPS.SelectedItems.Count == 0)
				return;
			pCoordinate = (GPSCoordinate)listViewGPS.SelectedItems[0].Tag;
			textBoxLongitude.Text = pCoordinate.Longitude;
			textBoxLatitude.Text = pCoordinate.Latitude;
			textBoxComment.Text = pCoordinate.Comment;
			ShowPanel(panelGPSPoint, textBoxLongitude);
		}

		private void listViewGPS_DoubleClick(object sender, System.EventArgs e)
		{
			menuItemGPSUpdate_Click(sender, e);
		}

		private void menuItemGPSDelete_Click(object sender, System.EventArgs e)
		{
			if (listViewGPS.SelectedItems.Count == 0)
				return;
			aDive.gps.DeleteCoordinate((GPSCoordinate)listViewGPS.SelectedItems[0].Tag);
			LoadGPS();
		}

		/// <summary>
		/// Fills the boxes with the receiver's position.
		/// </summary>
		private void buttonGetCoordinate_Click(object sender, System.EventArgs e)
		{
			NmeaInterpreter receiver = new NmeaInterpreter();
			receiver.Start();
			Position position = receiver.Position;
			// An empty position shows a message and leaves the boxes as they were.
			if (position.IsEmpty)
			{
				MessageBox.Show("The GPS receiver has no position.", "GPS");
				return;
			}
			textBoxLatitude.Text = position.Latitude.ToString();
			textBoxLongitude.Text = position.Longitude.ToString();
		}

		/// <summary>
		/// The OK button of the GPS point panel.
		/// </summary>
		private void buttonGPSPointOK_Click(object sender, System.EventArgs e)
		{
			double number;
			// Both boxes must parse as numbers, but the parsed value is thrown away; the text as
			// typed is what is stored. The comment box is not checked.
			if (!ParseNumber(textBoxLongitude, out number) || !ParseNumber(textBoxLatitude, out number))
				return;
			if (pCoordinate == null)
			{
				pCoordinate = new GPSCoordinate(-1, aDive.ID);
				pCoordinate.ProvideNewID(GPS.getNextId());
				aDive.gps.Add(pCoordinate);
			}
			pCoordinate.Longitude = textBoxLongitude.Text;
			pCoordinate.Latitude = textBoxLatitude.Text;
			pCoordinate.Comment = textBoxComment.Text;
			panelGPSPoint.Visible = false;
			LoadGPS();
		}

		/// <summary>
		/// The Cancel button of the GPS point panel.
		/// </summary>
		private void buttonGPSPointCancel_Click(object sender, System.EventArgs e)
		{
			panelGPSPoint.Visible = false;
		}

		// Photos

		private void buttonMaintain_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Title = "Add a photo to the dive";
			dialog.Filter = "Images|*.jpg;*.jpeg;*.png;*.gif;*.bmp|All files|*.*";
			if (dialog.ShowDialog(this) == DialogResult.OK)
				AddPhoto(dialog.FileName);
		}

		/// <summary>
		/// Adds the image file to the dive, described by its name, and shows it. A file that is
		/// not an image is refused.
		/// </summary>
		private void AddPhoto(string file)
		{
			try
			{
				// The file is loaded only to test it and disposed at once, because Image.FromFile
				// keeps the file locked until the image is disposed. Any failure, a missing file
				// included, gives the "not an image" message.
				Image.FromFile(file).Dispose();
			}
			catch (Exception)
			{
				MessageBox.Show(file + " is not an image.", "Photo");
				return;
			}
			Photo photo = new Photo(-1, aDive.ID);
			photo.ProvideNewID(Photos.getNextId());
			photo.Path = file;
			// For "reef.jpg" the description becomes "reef".
			photo.Description = System.IO.Path.GetFileNameWithoutExtension(file);
			aDive.photos.Add(photo);
			// The new photo becomes the current one, and the buttons are updated for it being
			// last.
			photoIndex = aDive.photos.Count - 1;
			showImage();
			EnablePhotoButtons();
		}

		private void EnablePhotoButtons()
		{
			// With a single photo, photoIndex 0 and Count 1 disable both buttons.
			buttonLast.Enabled = photoIndex > 0;
			buttonNext.Enabled = photoIndex < aDive.photos.Count - 1;
		}

		private void buttonLast_Click(object sender, System.EventArgs e)
		{
			if (photoIndex > 0)
			{
				photoIndex--;
				showImage();
			}
			EnablePhotoButtons();
		}

		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			if (photoIndex < aDive.photos.Count - 1)
			{
				photoIndex++;
				showImage();
			}
			EnablePhotoButtons();
		}

		private void pictureBoxPhoto_DoubleClick(object sender, System.EventArgs e)
		{
		}

		// Kit used

		/// <summary>
		/// Lists the diver's kit, ticking the items used on this dive; with "Only show used dive
		/// kit" ticked, only those.
		/// </summary>
		private void LoadDiveKitUsed()
		{
			// Setting listItem.Checked below raises ItemChecked; the flag stops
			// listViewKit_ItemChecked from adding or removing links while the list is rebuilt.
			isKitLoading = true;
			listViewKit.Items.Clear();
			DiveKits diveKits = new DiveKits(aDiver.ID);
			for (int x = 0; x < diveKits.Count; x++)
			{
				DiveKit diveKit = diveKits.getDiveKit(x);
				// An item counts as used when the dive's kit holds a KitDive for its ID.
				bool used = aDive.Kit.getKitIdKitDive(diveKit.ID) != null;
				// With the filter off every item is listed; with it on, only used ones.
				if (used || !checkBoxKitShow.Checked)
				{
					ListViewItem listItem = new ListViewItem("");
					listItem.SubItems.Add(diveKit.Type);
					listItem.SubItems.Add(diveKit.Model);
					listItem.SubItems.Add(diveKit.Brand);
					listItem.Checked = used;
					listItem.Tag = diveKit;
					listViewKit.Items.Add(listItem);
				}
			}
			isKitLoading = false;
		}

		private void checkBoxKitShow_CheckedChanged(object sender, System.EventArgs e)
		{
			LoadDiveKitUsed();
		}

		/// <summary>
		/// A tick links the item to the dive, an untick drops the link; SaveKit stores the links.
		/// </summary>
		private void listViewKit_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			if (isKitLoading)
				return;
			DiveKit diveKit = (DiveKit)e.Item.Tag;
			KitDive kitDive = aDive.Kit.getKitIdKitDive(diveKit.ID);
			// The handler only acts when the tick and the link disagree, so a repeated tick cannot
			// add a second KitDive for the same item.
			if (e.Item.Checked && kitDive == null)
			{
				kitDive = new KitDive(-1, aDive.ID);
				kitDive.ProvideID(diveKit.ID, true);
				aDive.Kit.Add(kitDive);
			}
			else if (!e.Item.Checked && kitDive != null)
			{
				aDive.Kit.Remove(kitDive);
			}
		}

		/// <summary>
		/// Sorts the kit list by the clicked column; a second click reverses the order.
		/// </summary>
		private void listViewKit_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			ListViewColumnIntSorter sorter = listViewKit.ListViewItemSorter as ListViewColumnIntSorter;
			if (sorter == null)
			{
				sorter = new ListViewColumnIntSorter();
				sorter.SortColumn = e.Column;
				listViewKit.ListViewItemSorter = sorter;
			}
			else if (sorter.SortColumn == e.Column)
			{
				// For example, clicking Type sorts by Type, clicking Type again reverses the
				// order, and then clicking Model sorts ascending by Model.
				sorter.Order = sorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
			}
			else
			{
				sorter.SortColumn = e.Column;
				sorter.Order = SortOrder.Ascending;
			}
			// Sort is called because changing the column or order of the sorter already in place
			// does not re-sort the list by itself.
			listViewKit.Sort();
		}
	}
}
