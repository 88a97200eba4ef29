/*
 * Binds one dive record to the log entry form: it loads the form from the dive and its diver,
 * checks each field as the user leaves it, works out table times and pressure groups, and writes
 * everything back on OK. frmDiveLogEntry_Load fills the fixed combo lists, copies the dive into
 * the controls and then lists tanks, deco stops, profile points and kit. The Leave handlers parse
 * and pad the text boxes, copy the value into aDive, and call CalcPG and SetSI when the diver has
 * AutoCalc on. SaveDive reads the controls back into aDive, saves it and its kit rows, and
 * refreshes the log list and statistics. tableId, found once at load, is shared by every table
 * lookup and is -1 when no table matched.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Drawing.Printing;
using System.Text;
using System.Globalization;
using System.Data.OleDb;


namespace Selmerix.DiveAssistant
{
	public partial class frmDiveLogEntry : System.Windows.Forms.Form
	{
        /// <summary>
        /// buttonExit is set before Close so the closing code can tell an OK or Cancel exit from
        /// other ways of closing the form.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
			SaveDive();
            buttonExit = true;
			Close();
        }

		/// <summary>
		/// Copies every control into aDive, turns the profile list into a string, saves the dive
		/// and its kit, then refreshes the open views. Nothing is saved if a step throws first.
		/// </summary>
		private void SaveDive()
		{	
			ProfilePoint profilePoint;

			//get dive object information from Form fields

			aDive.DiveNo = int.Parse(this.textDiveNo.Text);
			aDive.DiveDate = this.dateTimePicker1.Value;
			aDive.Location = this.comboBoxLocation.Text;
			aDive.Site = this.comboBoxDiveSites.Text;
			aDive.SurfaceIntervalHours = this.textSIHours.Text;
			aDive.SurfaceIntervalMinutes = this.textSIMinutes.Text;
			aDive.PressureGroupIn = this.comboStartPG.Text;
			aDive.PressureGroupOut = this.comboEndPG.Text;
			aDive.Depth = this.textDepth.Text;
			aDive.SafetyStop = this.checkSafetyStop.Checked;
			aDive.TimeBottomHours = this.textBottomHours.Text;
			aDive.TimeBottomMinutes = this.textBottomMinutes.Text;
			aDive.TimeInHours = this.textTimeInHours.Text;
			aDive.TimeInMinutes = this.textTimeInMinutes.Text;
			aDive.TimeOutHours = this.textTimeOutHours.Text;
			aDive.TimeOutMinutes = this.textTimeOutMinutes.Text;
			aDive.ExposureSwimSuit = this.checkProtectionNone.Checked;
			aDive.ExposureShorty = this.checkProtectionShorty.Checked;
			aDive.ExposureWetsuit = this.checkProtectionWetsuit.Checked;
			aDive.ExposureSemiDrysuit = this.checkProtectionSemiDry.Checked;
			aDive.ExposureDrysuit = this.checkProtectionDrySuit.Checked;
			aDive.ExposureGloves = this.checkProtectionGloves.Checked;
			aDive.ExposureBoots = this.checkProtectionBoots.Checked;
			aDive.ExposureHood = this.checkProtectionHood.Checked;
			aDive.ConditionsFresh = this.checkConditionFresh.Checked;
			aDive.ConditionsSalt = this.checkConditionSalt.Checked;
			aDive.ConditionsShore = this.checkConditionShore.Checked;
			aDive.ConditionsBoat = this.checkConditionBoat.Checked;
			aDive.ConditionsWaves = this.checkConditionWaves.Checked;
			aDive.ConditionsCurrent = this.checkConditionCurrent.Checked;
			aDive.ConditionsSurf = this.checkConditionSurf.Checked;
			aDive.ConditionsSurge = this.checkConditionSurge.Checked;
			aDive.PressureStart = this.textAirStart.Text;
			aDive.PressureEnd = this.textAirEnd.Text;
			aDive.TankSize = this.textAirTankSize.Text;
			aDive.TemperatureAir = this.textTemperatureAir.Text;
			aDive.TemperatureSurface = this.textTemperatureSurface.Text;
			aDive.TemperatureBottom = this.textTemperatureBottom.Text;
			aDive.Visibility = this.textVisibility.Text;
			aDive.Weight = this.textWeights.Text;
			aDive.Operator = this.comboBoxOperator.Text;
			aDive.OperatorRating = this.comboOperatorRating.Text;
			aDive.DiveBuddy = this.comboBoxBuddy.Text;
			aDive.VerifierBuddy = this.radioVerifierBuddy.Checked;
			aDive.VerifierDiveMaster = this.radioVerifierDiveMaster.Checked;
			aDive.VerifierInstructor = this.radioVerifierInstructor.Checked;
			aDive.Comment = this.textNotes.Text;
            aDive.DiveRating = this.comboDiveRating.Text;
			aDive.RNT = this.labelRNT.Text;
			aDive.ABT = this.labelABT.Text;
			aDive.TBT = this.labelTBT.Text;
			aDive.DiveType = this.comboBoxDiveType.Text;

			// Only two units are stored: anything other than the imperial button being checked is
			// saved as "metric".
			if (this.radioButtonUnitImperial.Checked == true)
			{
				aDive.Unit = "imperial";
			}
			else
			{
				aDive.Unit = "metric";
			}

			//build profile string
			

			StringBuilder profileBuilder = new StringBuilder();
			// Points are joined as time,depth pairs separated by "|", with no separator before the
			// first pair. For example, points (0,0), (5,12.5) and (30,18) give "0,0|5,12.5|30,18",
			// which ListProfile splits back the same way.
			bool firstRow = true;
			for (int x = 0; x<listViewProfile.Items.Count ;x++)
			{
				if (firstRow)
				{
					firstRow = false;
				}
				else
				{
					profileBuilder.Append("|");
				}
				// Each list item carries its ProfilePoint in Tag, as ListProfile sets it; the cast
				// needs every row to have been added that way.
				profilePoint = (ProfilePoint)listViewProfile.Items[x].Tag;
				profileBuilder.Append(profilePoint.Time.ToString());
				profileBuilder.Append(",");
				// The depth is written with a decimal point whatever the culture, as the "," splits
				// the pair.
				profileBuilder.Append(profilePoint.Depth.ToString(CultureInfo.InvariantCulture));
			}
			// An empty list gives an empty string, which ListProfile reads back as no points.
			aDive.DiveProfile = profileBuilder.ToString();

			//save dive object to db
			aDive.LastUpdated = DateTime.Now;
			// SaveKit runs after this save and reads aDive.ID to find which kit rows to delete.
			aDive.Save();


			SaveKit();

			// A new dive is added to the shared dive list only once; in edit mode the object is
			// already in it.
			if (!bModeEdit)
			{
				formMain.dives.Add(aDive);
			}

			// fLogs may be null when the form was not opened from the logs view, so the refresh is
			// skipped then.
			if (fLogs != null)
			{
				fLogs.LoadDives();
				fLogs.LoadStatistics();
			}
			((formMain)MdiParent).loadStatistics();
		}

		public void SaveKit()
		{
			KitDive kitDive;
			KitsDive kitsDive = aDive.Kit;
			// Every kit row for the dive is deleted first, then each kit in memory is saved again.
			// This is simpler than updating rows one by one. A save that fails logs its error and
			// returns, and the kits after it are still saved.
			kitsDive.DeleteDiveKits(aDive.ID);//get rid of all kits for dive first, as its
												//easier than updating or figuring out which ones are/aren't		
			try
			{			
				// The try encloses the whole loop, so the first kit whose Save throws ends the
				// loop, and the kits after it in the list are not saved; its error is logged under
				// these names.
				for (int x=0; x<kitsDive.Count;x++)
				{
					kitDive = kitsDive.getKitDive(x);
					kitDive.Save();
				}
			}
			catch (Exception err)
			{
				Log.LogEntry("formPPCDive","SaveKit",err.ToString());
			}			
		}

		/// <summary>
		/// Fills every control from aDive. The combo item lists must already be filled, and aDiver
		/// set, because the unit choice below reads aDiver.Unit.
		/// </summary>
		private void LoadDive()
		{
			textDiveNo.Text = aDive.DiveNo.ToString();
			dateTimePicker1.Value = aDive.DiveDate;
			comboBoxLocation.Text = aDive.Location;
			// Sites are loaded after the location text is set and before the site text, so the
			// site is set against the list for that location.
			LoadDiveSites();
			comboBoxDiveSites.Text = aDive.Site;
			textSIHours.Text = aDive.SurfaceIntervalHours;
			textSIMinutes.Text = aDive.SurfaceIntervalMinutes;
			comboStartPG.Text = aDive.PressureGroupIn;
			comboEndPG.Text = aDive.PressureGroupOut;
			textDepth.Text = aDive.Depth;
			textTimeInHours.Text = aDive.TimeInHours;
			textTimeInMinutes.Text = aDive.TimeInMinutes;
			textTimeOutHours.Text = aDive.TimeOutHours;
			textTimeOutMinutes.Text = aDive.TimeOutMinutes;
			checkSafetyStop.Checked = aDive.SafetyStop;
			textBottomHours.Text = aDive.TimeBottomHours;
			textBottomMinutes.Text = aDive.TimeBottomMinutes;
			checkProtectionNone.Checked = aDive.ExposureSwimSuit;
			checkProtectionShorty.Checked = aDive.ExposureShorty;
			checkProtectionWetsuit.Checked = aDive.ExposureWetsuit;
			checkProtectionSemiDry.Checked = aDive.ExposureSemiDrysuit;
			checkProtectionDrySuit.Checked = aDive.ExposureDrysuit;
			checkProtectionGloves.Checked = aDive.ExposureGloves;
			checkProtectionBoots.Checked = aDive.ExposureBoots;
			checkProtectionHood.Checked = aDive.ExposureHood;
			checkConditionFresh.Checked = aDive.ConditionsFresh;
			checkConditionSalt.Checked = aDive.ConditionsSalt;
			checkConditionShore.Checked = aDive.ConditionsShore;
			checkConditionBoat.Checked = aDive.ConditionsBoat;
			checkConditionWaves.Checked = aDive.ConditionsWaves;
			checkConditionCurrent.Checked = aDive.ConditionsCurrent;
			checkConditionSurf.Checked = aDive.ConditionsSurf;
			checkConditionSurge.Checked = aDive.ConditionsSurge;
			textAirStart.Text = aDive.PressureStart;
			textAirEnd.Text = aDive.PressureEnd;
			textAirTankSize.Text = aDive.TankSize;
			textTemperatureAir.Text = aDive.TemperatureAir;
			textTemperatureSurface.Text = aDive.TemperatureSurface;
			textTemperatureBottom.Text = aDive.TemperatureBottom;
			textVisibility.Text = aDive.Visibility;
			textWeights.Text = aDive.Weight;
			comboBoxOperator.Text = aDive.Operator;
			// A null rating shows as a blank box rather than throwing on ToString.
			if (aDive.OperatorRating == null)
			{
			  comboOperatorRating.Text = "";
			}
			else
			{
				comboOperatorRating.Text = aDive.OperatorRating.ToString();
			}
			radioVerifierBuddy.Checked = aDive.VerifierBuddy;
			radioVerifierDiveMaster.Checked = aDive.VerifierDiveMaster;
			radioVerifierInstructor.Checked = aDive.VerifierInstructor;
			comboBoxBuddy.Text = aDive.DiveBuddy;
			textNotes.Text = aDive.Comment;
            if (aDive.DiveRating == null)
            {
                comboDiveRating.Text = "";
            }
            else
            {
                comboDiveRating.Text = aDive.DiveRating.ToString();
            }
			labelRNT.Text = aDive.RNT;
			labelABT.Text = aDive.ABT;
			labelTBT.Text = aDive.TBT;

			// With photos, the first one is shown; with none, the next and last buttons are
			// disabled so no index is moved past an empty list.
			if (aDive.photos.Count > 0)
			{
				photoIndex = 0;
				showImage();
			}
			else
			{
				buttonNext.Enabled = false;
				buttonLast.Enabled = false;
			}

			// Metric wins if either the dive or the diver is metric; imperial is checked only when
			// neither one is.
			if ((aDive.Unit == "metric") || (aDiver.Unit == "metric"))
			{
				radioButtonUnitMetric.Checked = true;
			}
			else
			{
				radioButtonUnitImperial.Checked = true;
			}

		}

		/// <summary>
		/// Shows the photo at photoIndex scaled to the picture box, and its description.
		/// </summary>
		private void showImage()
		{
			try
			{
				currentPhoto = aDive.photos.getPhoto(photoIndex);
				
				if (currentPhoto != null)
				{
					this.textPhotoDescription.Text = currentPhoto.Description;
					
					int resizedPictWidth = pictureBoxPhoto.Width;
					int resizedPictHeight = pictureBoxPhoto.Height;				

					// The full-size file is decoded, redrawn at the box size (its aspect ratio is
					// not kept), and disposed at once, which also releases the lock GDI+ holds on
					// the file.
					Bitmap bitmapmain = new Bitmap(currentPhoto.Path);
					
					Bitmap resizedphoto = new Bitmap(bitmapmain, new Size(resizedPictWidth, resizedPictHeight));
					bitmapmain.Dispose();

					// The old image is disposed only after the box has been given the new one, so
					// the box never paints a disposed bitmap.
					Image shown = pictureBoxPhoto.Image;
					pictureBoxPhoto.Image = resizedphoto;
					if (shown != null)
						shown.Dispose();
				}
			}
			catch (Exception)
			{
				// Any failure, such as a missing file or an index past the end, leaves the current
				// picture and text as they were.
				return;
			}
			return;
		}

		private void loadPlotter()
		{
			this.plotSurface.ShowCoordinates = true;
			this.plotSurface.Size = new System.Drawing.Size(288, 240);
			this.plotSurface.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
			this.plotSurface.TabIndex = 0;
			this.plotSurface.Title = "";
			this.plotSurface.TitleFont = new System.Drawing.Font("Arial", 14F, 
				System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			// All four axes are cleared here.
			this.plotSurface.XAxis1 = null;
			this.plotSurface.XAxis2 = null;
			this.plotSurface.YAxis1 = null;
			this.plotSurface.YAxis2 = null;

			this.plotSurface.DoubleClick +=new EventHandler(plotSurface_DoubleClick);

		}


		private void frmDiveLogEntry_Load(object sender, System.EventArgs e)
		{
			this.textDiveNo.Focus();//We do this so focus isn't on the scroll bar, as causes problems when you click up/down arrow numer scroll bar doesn't detect properly

			// aDiver is set first because LoadDive and the checks below read its Unit, Gas, Deco,
			// AutoCalc and SupportLock settings.
			aDiver = formMain.DiverList.getIdDiver(formMain.DiverList.getCurrentDiver());

			FillStartPGCombo();
			FillEndPGCombo();
			FillDiveRating();
			FillDiveOperatorRating();
			LoadBuddyList();
			LoadLocations();
			LoadOperators();
			LoadDive();
			_signature.LoadSignature(this.aDive.Signature);
			this.Text = "Dive Log Entry - Dive " + aDive.DiveNo;
			// The table id is looked up once per form; CalcPG, SetInPG and the other table calls
			// reuse it.
			tableId = FindTableId();
			ListTanks();

			if (aDiver.Gas == false)
			{
				this.vScrollBarGas.Visible = false;
				this.textAirTankSize.ContextMenu = null;
				this.textAirStart.ContextMenu = null;
				this.textAirEnd.ContextMenu = null;
				this.labelTankSizeLabel.ContextMenu = null;
				this.labelEndLabel.ContextMenu = null;
				this.labelStartLabel.ContextMenu = null;
			}
			else
			{
				this.vScrollBarGas.Visible = true;
			}

			// When the dive has tanks, the first tank's size and pressures replace the values
			// LoadDive put in the air boxes.
			if (aDive.tanks.Count > 0)
			{
				Tank tank = aDive.tanks.getTank(0);
				this.textAirTankSize.Text = tank.Size.ToString();
				this.textAirStart.Text = tank.PressureStart.ToString();
				this.textAirEnd.Text = tank.PressureEnd.ToString();
			}

			ListDecoStops();

			if (aDiver.Deco == false)
			{
				this.panelDecoStop.Visible = false;
			}
			else
			{
				this.panelDecoStop.Visible = true;
			}

			// Only the first deco stop is shown in the labels; the list view holds all of them.
			if (aDive.decostops.Count > 0)
			{
				DecoStop decoStop = aDive.decostops.getDecoStop(0);
				this.labelDecoDepth.Text = decoStop.Depth.ToString();
				this.labelDecoTime.Text = decoStop.Time.ToString();
			}

			comboBoxWeather.Text = aDive.Weather;
			SetWeatherImage();


			comboBoxDiveType.Text = aDive.DiveType;

			if (aDiver.SupportLock == true)
			{
				checkBoxLock.Visible = true;
				checkBoxLock.Checked = aDive.Locked;

				if (aDive.Locked == true)
				{
					LockDive();
				}
			}
			else
			{
				checkBoxLock.Visible = false;
			}

			// The profile list is filled before the chart is built from it.
			ListProfile();
			LoadProfileChart();
			ReloadProfileChart();

			LoadKit();

			LoadGPS();

			Cursor.Current = Cursors.Default;

		}

		private void LoadKit()
		{
			this.checkBoxKitShow.Checked = true;
			LoadDiveKitUsed();
		}

		/// <summary>
		/// Rebuilds the profile list from aDive.DiveProfile, the "time,depth|time,depth" string
		/// SaveDive writes.
		/// </summary>
		private void ListProfile()
		{
			this.listViewProfile.Items.Clear();
			if (aDive.DiveProfile != "")
			{
				String[] split = aDive.DiveProfile.Split('|');

				ListViewItem li;
				int time;
				float depth;
				ProfilePoint profilePoint;

				foreach (String row in split)
				{
					String[] splitProfilePoint = row.Split(',');
					// Time is parsed with the current culture and depth with the invariant one,
					// matching how SaveDive writes them; a row without a comma throws here.
					time = Convert.ToInt32(splitProfilePoint[0]);
					depth = Convert.ToSingle(splitProfilePoint[1], CultureInfo.InvariantCulture);
					
					profilePoint = new ProfilePoint();
					profilePoint.Time = time;
					profilePoint.Depth = depth;

					li = new ListViewItem(profilePoint.Time.ToString());
					// The depth is shown with the current culture, so a decimal comma may appear
					// on screen while the stored string keeps a point.
					li.SubItems.Add(profilePoint.Depth.ToString());
					li.Tag = profilePoint;
					this.listViewProfile.Items.Add(li);

				}
			}
		}

		private void ListDecoStops()
		{
			this.listViewDecoStop.Items.Clear();
			int x;
			ListViewItem listItem;
			DecoStops decoStops = aDive.decostops;

			try
			{
				for (x = 0;x<decoStops.Count;x++)
				{
					DecoStop decoStop = decoStops.getDecoStop(x);
					listItem = new ListViewItem(decoStop.ID.ToString());					
					listItem.Tag = decoStop;						
					listItem.SubItems.Add(decoStop.Depth.ToString());
					listItem.SubItems.Add(decoStop.Time.ToString());
					this.listViewDecoStop.Items.Add(listItem);
				}
				// The scroll bar runs from 0 to Count - 1 so each position matches one stop index;
				// with three stops its range is 0 to 2. With no stops the Maximum is left as it
				// was.
				if (decoStops.Count > 0)
				{
					this.vScrollBarDecoStop.Maximum = decoStops.Count -1;
				}
			}
			catch (Exception err)
			{
				// Errors are logged and the list keeps whatever rows were added before the
				// failure.
				Log.LogEntry(err.Message,"formDiveLogEntry", "ListDecoStops");
				string er = err.ToString();
			}			
		}

		/// <summary>
		/// Lists each tank with its id, size, start and end pressure and O2, N2 and He values, in
		/// that column order.
		/// </summary>
		private void ListTanks()
		{
			this.listViewAir.Items.Clear();
			int x;
			ListViewItem listItem;
			Tanks tanks = aDive.tanks;
			for (x = 0;x<tanks.Count;x++)
			{
				Tank tank = tanks.getTank(x);
				listItem = new ListViewItem(tank.ID.ToString());					
				listItem.SubItems.Add(tank.Size.ToString());
				listItem.SubItems.Add(tank.PressureStart.ToString());
				listItem.SubItems.Add(tank.PressureEnd.ToString());
				listItem.SubItems.Add(tank.O2.ToString());
				listItem.SubItems.Add(tank.N2.ToString());
				listItem.SubItems.Add(tank.He.ToString());
				this.listViewAir.Items.Add(listItem);
			}
			if (tanks.Count > 0)
			{
				// As for the deco stops, the gas scroll bar range maps one position to each tank
				// index.
				this.vScrollBarGas.Maximum = tanks.Count -1;
			}
		}

		/// <summary>
		/// Ratings are offered as the text "0" to "10"; the box still accepts typed text, which
		/// SaveDive stores as is.
		/// </summary>
		private void FillDiveOperatorRating()
		{
			this.comboOperatorRating.Items.Add("0");
			this.comboOperatorRating.Items.Add("1");
			this.comboOperatorRating.Items.Add("2");
			this.comboOperatorRating.Items.Add("3");
			this.comboOperatorRating.Items.Add("4");
			this.comboOperatorRating.Items.Add("5");
			this.comboOperatorRating.Items.Add("6");
			this.comboOperatorRating.Items.Add("7");
			this.comboOperatorRating.Items.Add("8");
			this.comboOperatorRating.Items.Add("9");
			this.comboOperatorRating.Items.Add("10");
		}
        private void FillDiveRating()
        {
            this.comboDiveRating.Items.Add("0");
            this.comboDiveRating.Items.Add("1");
            this.comboDiveRating.Items.Add("2");
            this.comboDiveRating.Items.Add("3");
            this.comboDiveRating.Items.Add("4");
            this.comboDiveRating.Items.Add("5");
            this.comboDiveRating.Items.Add("6");
            this.comboDiveRating.Items.Add("7");
            this.comboDiveRating.Items.Add("8");
            this.comboDiveRating.Items.Add("9");
            this.comboDiveRating.Items.Add("10");
        }
		/// <summary>
		/// The first entry is blank, meaning no starting group; CalcPG then uses a residual
		/// nitrogen time of 0.
		/// </summary>
		private void FillStartPGCombo()
		{
			this.comboStartPG.Items.Add("");
			this.comboStartPG.Items.Add("A");
			this.comboStartPG.Items.Add("B");
			this.comboStartPG.Items.Add("C");
			this.comboStartPG.Items.Add("D");
			this.comboStartPG.Items.Add("E");
			this.comboStartPG.Items.Add("F");
			this.comboStartPG.Items.Add("G");
			this.comboStartPG.Items.Add("H");
			this.comboStartPG.Items.Add("I");
			this.comboStartPG.Items.Add("J");
			this.comboStartPG.Items.Add("K");
			this.comboStartPG.Items.Add("L");
			this.comboStartPG.Items.Add("M");
			this.comboStartPG.Items.Add("N");
			this.comboStartPG.Items.Add("O");
			this.comboStartPG.Items.Add("P");
			this.comboStartPG.Items.Add("Q");
			this.comboStartPG.Items.Add("R");
			this.comboStartPG.Items.Add("S");
			this.comboStartPG.Items.Add("T");
			this.comboStartPG.Items.Add("U");
			this.comboStartPG.Items.Add("V");
			this.comboStartPG.Items.Add("W");
			this.comboStartPG.Items.Add("X");
			this.comboStartPG.Items.Add("Y");
			this.comboStartPG.Items.Add("Z");
		}
		private void FillEndPGCombo()
		{			
			this.comboEndPG.Items.Add("");
			this.comboEndPG.Items.Add("A");
			this.comboEndPG.Items.Add("B");
			this.comboEndPG.Items.Add("C");
			this.comboEndPG.Items.Add("D");
			this.comboEndPG.Items.Add("E");
			this.comboEndPG.Items.Add("F");
			this.comboEndPG.Items.Add("G");
			this.comboEndPG.Items.Add("H");
			this.comboEndPG.Items.Add("I");
			this.comboEndPG.Items.Add("J");
			this.comboEndPG.Items.Add("K");
			this.comboEndPG.Items.Add("L");
			this.comboEndPG.Items.Add("M");
			this.comboEndPG.Items.Add("N");
			this.comboEndPG.Items.Add("O");
			this.comboEndPG.Items.Add("P");
			this.comboEndPG.Items.Add("Q");
			this.comboEndPG.Items.Add("R");
			this.comboEndPG.Items.Add("S");
			this.comboEndPG.Items.Add("T");
			this.comboEndPG.Items.Add("U");
			this.comboEndPG.Items.Add("V");
			this.comboEndPG.Items.Add("W");
			this.comboEndPG.Items.Add("X");
			this.comboEndPG.Items.Add("Y");
			this.comboEndPG.Items.Add("Z");
		}

        private void tabMain_Click(object sender, System.EventArgs e)
        {
        }

		/// <summary>
		/// On text that is not a whole number, such as "12a" or a value too large for an int, the
		/// box gets the stored number back and keeps focus, so the parse after the catch always
		/// succeeds.
		/// </summary>
		private void textDiveNo_Leave(object sender, System.EventArgs e)
		{
			try
			{
				int.Parse(textDiveNo.Text);
			}
			catch (Exception err)
			{
				string s = err.ToString();
				textDiveNo.Focus();
				textDiveNo.Text = aDive.DiveNo.ToString();
			}
			aDive.DiveNo = int.Parse(textDiveNo.Text);
		}
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			buttonExit = true;
			Close();
		}

		/// <summary>
		/// A blank box is allowed; text that is not a whole number becomes "0". The value is stored
		/// either way before the table is recalculated.
		/// </summary>
		private void textSIHours_Leave(object sender, System.EventArgs e)
		{
			if (textSIHours.Text != "")
			{
				try
				{
					int.Parse(textSIHours.Text);
				}
				catch (Exception err)
				{
					string s = err.ToString();
					textSIHours.Focus();
					textSIHours.Text = "0";
				}
			}
			aDive.SurfaceIntervalHours = this.textSIHours.Text;
			if (aDiver.AutoCalc == true)
			{
				CalcPG();
			}
		}

		/// <summary>
		/// Minutes below 10 are padded to two digits, so "7" becomes "07"; bad text becomes "00".
		/// Values above 59 are kept here.
		/// </summary>
		private void textSIMinutes_Leave(object sender, System.EventArgs e)
		{
			if (textSIMinutes.Text != "")
			{
				try
				{
					int min = int.Parse(textSIMinutes.Text);
					if (min < 10)
					{				    
						textSIMinutes.Text = "0" + min.ToString();
					}					
				}
				catch (Exception err)
				{
					string s = err.ToString();
					textSIMinutes.Focus();
					textSIMinutes.Text = "00";
				}
			}			
			aDive.SurfaceIntervalMinutes = this.textSIMinutes.Text;
			if (aDiver.AutoCalc == true)
			{
				CalcPG();
			}
		}

		/// <summary>
		/// Depth is parsed as a Single here but as a Double in CalcPG; text that fails to parse
		/// empties the box.
		/// </summary>
		private void textDepth_Leave(object sender, System.EventArgs e)
		{
			if (textDepth.Text != "")
			{
				try
				{
					Single.Parse(textDepth.Text);
					if (aDiver.AutoCalc == true)
					{
						CalcPG();
					}
				}
				catch (Exception err)
				{
					string s = err.ToString();
					textDepth.Focus();
					textDepth.Text = "";
				}
			}
			aDive.Depth = textDepth.Text;
		}

		/// <summary>
		/// Returns the id of the dive table named by the diver's DefaultTable in the diver's unit,
		/// or -1.
		/// </summary>
		private int FindTableId()
		{
	
			int foundTableId;

			OleDbConnection tableConnection = new OleDbConnection(Connection.tableConnection);
			
			try
			{
				tableConnection.Open();		
				
				Diver diver = formMain.DiverList.getIdDiver(formMain.DiverList.getCurrentDiver());

				// OleDb binds "?" markers by position, so the parameters must be added in the same
				// order as the markers: name first, then unit.
				String s = "SELECT tableId FROM DiveTables_tab WHERE Name=? AND unit=?";											
				OleDbCommand cmdTable = new OleDbCommand(s, tableConnection);
				cmdTable.Parameters.AddWithValue("@name", diver.DefaultTable ?? "");
				cmdTable.Parameters.AddWithValue("@unit", diver.Unit ?? "");
				OleDbDataReader drTable = cmdTable.ExecuteReader();

				// When no row matches, Read returns false and GetInt32 throws, which the catch
				// turns into -1.
				drTable.Read();							//should only be one row returned
				foundTableId = drTable.GetInt32(0);
				drTable.Close();

				drTable = null;
				cmdTable = null;
								
			}
			catch (Exception err)
			{
				String sErr = err.ToString();
				foundTableId = -1;
			}
			finally
			{
				// The connection is closed whether or not the query worked.
				tableConnection.Close();
			}
			return foundTableId;
		}

		/// <summary>
		/// Works out actual bottom time (ABT), residual nitrogen time (RNT) and total bottom time
		/// (TBT), and sets the ending pressure group from the table.
		/// </summary>
		private void CalcPG()
		{
			try
			{
				// All three results are first set to "N/A", so any early return below leaves that
				// text showing.
				this.labelABT.Text = "N/A";
				this.aDive.ABT = this.labelABT.Text;
				this.labelRNT.Text = "N/A";
				this.aDive.RNT = this.labelRNT.Text;
				this.labelTBT.Text = "N/A";
				this.aDive.TBT = this.labelTBT.Text;

				if (this.textDepth.Text == "")
				{
					return;
				}

				double dDepth = Double.Parse(this.textDepth.Text);
				int iHours;
				int iMinutes;
				int iRNT;
				int iTBT;
				String sPGStart;

				// Bottom minutes are required, but a blank hours box counts as 0.
				if (this.textBottomMinutes.Text == "")
				{
					return;
				}

				if (this.textBottomHours.Text =="")
				{
					iHours = 0;
				}
				else
				{
					iHours = int.Parse(this.textBottomHours.Text);
				}

				iMinutes = int.Parse(this.textBottomMinutes.Text);

				// For example, 1 hour and 5 minutes give an ABT of 65.
				labelABT.Text = ((iHours * 60) + iMinutes).ToString();

				// Without a table only ABT can be shown. This return, like the others, leaves the
				// try, so the copies into aDive at the end of the method do not run and aDive.ABT
				// keeps "N/A".
				if (tableId == -1)
				{
					return;
				}

				sPGStart = this.comboStartPG.Text;

				if (sPGStart == "")
				{
					iRNT = 0;
					labelRNT.Text = "0";
					aDive.RNT = this.labelRNT.Text;
				}
				else
				{
					iRNT = Dive.calcResidualNitrogen(tableId, dDepth, sPGStart);
					labelRNT.Text = iRNT.ToString();
					aDive.RNT = this.labelRNT.Text;
				}

				if (iRNT == -1)
				{
					//We are out of the given depth in the table, so RNT/TBT=-1
					labelRNT.Text = "";
					aDive.RNT = this.labelRNT.Text;
					labelTBT.Text = "";
					aDive.TBT = this.labelTBT.Text;
				}
				else
				{
					// For example, an ABT of 42 with an RNT of 20 gives a TBT of 62, which with
					// the depth picks the ending group.
					iTBT = (iHours * 60) + iMinutes + iRNT;

					labelTBT.Text = iTBT.ToString();

					aDive.TBT = this.labelTBT.Text;
					
					comboEndPG.Text = Dive.FindPG(tableId, iTBT, dDepth);
				}
			}
			catch (Exception err)
			{
				Log.LogEntry(err.Message, "formDiveLogEntry", "CalcPG");
			}

			// These lines run after the try finishes or after an exception is logged, keeping
			// aDive in step with the labels.
			aDive.RNT = this.labelRNT.Text;
			aDive.TBT = this.labelTBT.Text;
			aDive.ABT = this.labelABT.Text;
		}

		/// <summary>
		/// A blank box leaves aDive.TimeBottomHours as it was; only a valid number is stored and
		/// used.
		/// </summary>
		private void textBottomHours_Leave(object sender, System.EventArgs e)
		{
			if (textBottomHours.Text != "")
			{
				try
				{
					int.Parse(textBottomHours.Text);

					aDive.TimeBottomHours = this.textBottomHours.Text;

					if (aDiver.AutoCalc == true)
					{
						CalcPG();
					}
				}
				catch 
				{
					textBottomHours.Focus();
					textBottomHours.Text = "";

					aDive.TimeBottomHours = "";
				}			
			}
		}

		private void textBottomMinutes_Leave(object sender, System.EventArgs e)
		{
			if (textBottomMinutes.Text != "")
			{
				try
				{
					int min = int.Parse(textBottomMinutes.Text);

					// The raw number is stored before padding or capping, so "75" is stored as
					// "75" while the box shows "59" unless AutoCalc stores it again below.
					this.aDive.TimeBottomMinutes = this.textBottomMinutes.Text;

					if (min < 10)
					{				    
						textBottomMinutes.Text = "0" + min.ToString();
					}
					else if (min > 59)
					{
						textBottomMinutes.Text = "59";
					}

					if (aDiver.AutoCalc == true)
					{
						CalcPG();

						// The dive keeps the minutes as the box now shows them.
						aDive.TimeBottomMinutes = this.textBottomMinutes.Text;
					}

				}
				catch 
				{
					textBottomMinutes.Focus();
					textBottomMinutes.Text = "";
				}
			}
		}

		/// <summary>
		/// With AutoCalc on, a valid hour can run CalcPG twice: once inside the try and once after
		/// SetSI.
		/// </summary>
		private void textTimeInHours_Leave(object sender, System.EventArgs e)
		{
			if (textTimeInHours.Text != "")
			{
				try
				{
					int.Parse(textTimeInHours.Text);

					aDive.TimeInHours = this.textTimeInHours.Text;

					if (aDiver.AutoCalc == true)
					{
						CalcPG();
					}
				}
				catch 
				{
					textTimeInHours.Focus();
					textTimeInHours.Text = "";
				}
			}
			// These lines run for every value, including a blank or reset field.
			aDive.TimeInHours = this.textTimeInHours.Text;
			SetSI();

			if (aDiver.AutoCalc == true)
			{
				CalcPG();
			}
		}

		/// <summary>
		/// Adds bottom time to time in and writes the time out, returning early if any of the four
		/// boxes is blank or fails to parse.
		/// </summary>
		private void CalcTimeOut()
		{
			try
			{
				if (textTimeInHours.Text == "")
				{
					return;
				}

				int hIn = int.Parse(textTimeInHours.Text);

				if (textTimeInMinutes.Text == "")
				{
					return;
				}

				int mIn = int.Parse(textTimeInMinutes.Text);

				if (textBottomHours.Text == "")
				{
					return;
				}

				int hB = int.Parse(textBottomHours.Text);

				if (textBottomMinutes.Text == "")
				{
					return;
				}

				int mB = int.Parse(textBottomMinutes.Text);

				int hResult;
				// Minutes carry into hours and hours wrap past midnight. For example, 10:45 in
				// with 1:30 bottom time gives 75 minutes, so 1 hour carries and the result is
				// 12:15; 23:50 in with 0:20 gives 24 % 24 = 0, shown as 0:10.
				int mResult = mIn + mB;
				int hc = mResult/60;
				mResult = mResult%60;
				hResult = hIn + hB + hc;
				hResult= hResult%24;
				this.textTimeOutHours.Text = hResult.ToString();
				if (mResult<10)
				{
					this.textTimeOutMinutes.Text = "0"+mResult.ToString();
				}
				else
				{
					this.textTimeOutMinutes.Text = mResult.ToString();
				}

			}
			catch 
			{
				return;
			}			
		}

		/// <summary>
		/// The value is stored as typed, before padding or capping to 59, and SetSI runs before
		/// CalcPG so the starting group is set before the table is read.
		/// </summary>
		private void textTimeInMinutes_Leave(object sender, System.EventArgs e)
		{
			if (textTimeInMinutes.Text != "")
			{
				try
				{
					int min = int.Parse(textTimeInMinutes.Text);

					aDive.TimeInMinutes = this.textTimeInMinutes.Text;

					if (min < 10)
					{				    
						textTimeInMinutes.Text = "0" + min.ToString();
					}
					else if (min > 59)
					{
						textTimeInMinutes.Text = "59";
					}

					if (aDiver.AutoCalc == true)
					{
						SetSI();
						CalcPG();
					}

				}
				catch (Exception err)
				{
					string s = err.ToString();
					textTimeInMinutes.Focus();
					textTimeInMinutes.Text = "";
				}
			}
		}

        	/// <summary>
        	/// With AutoCalc on and a previous dive known, fills the surface interval boxes from
        	/// the gap between the previous dive and this one.
        	/// </summary>
        	private void SetSI()
		{
			if ((aDiver.AutoCalc == true) && (prevDive != null))
			{
				SurfaceInterval si = formMain.dives.CalcSI(prevDive, aDive);
				// An interval of a day or more, or of exactly zero, clears the boxes and the
				// starting group. SetInPG runs in both branches, so the group cleared here is then
				// set again from FindSIPG.
				if (  (si.Days > 0) || ((si.Days == 0) && (si.Hours ==0) && (si.Minutes == 0)) )
				{
					textSIHours.Text = "";
					textSIMinutes.Text = "";
					comboStartPG.Text = "";
				}
				else
				{
					textSIHours.Text = si.Hours.ToString();
					if (si.Minutes < 10)
					{
						textSIMinutes.Text = "0" + si.Minutes.ToString();
					}
					else
					{
						textSIMinutes.Text = si.Minutes.ToString();
					}
				}
				SetInPG(si);
			}
		}

		private void SetInPG(SurfaceInterval si)
		{
		// Precondition: prevDive is not null. SetSI is its only caller, and it checks
		// prevDive first.
		comboStartPG.Text = Dive.FindSIPG(tableId, prevDive.PressureGroupOut, si);
		}

		/// <summary>
		/// Blank hours or minutes count as 0, so 0 hours and 40 minutes give an ABT of 40.
		/// </summary>
		private void CalcABT()
		{
			try
			{
				
				int iHours;
				int iMinutes;
				int iResult;

				if (textBottomHours.Text == "")
				{
					iHours = 0;
				}
				else
				{
					iHours = int.Parse(this.textBottomHours.Text);
				}

				if (textBottomMinutes.Text == "")
				{
					iMinutes = 0;
				}
				else
				{
					iMinutes = int.Parse(this.textBottomMinutes.Text);
				}

				iResult = (iHours*60) + iMinutes;

				this.labelABT.Text = iResult.ToString();
				this.aDive.ABT = iResult.ToString();
			}
			catch (Exception err)
			{
				string s = err.ToString();
			}
		}

		/// <summary>
		/// Text that is not a whole number empties the box; the value, blank or not, is then
		/// stored.
		/// </summary>
		private void textTimeOutHours_Leave(object sender, System.EventArgs e)
		{
			if (textTimeOutHours.Text != "")
			{
				try
				{
					int.Parse(textTimeOutHours.Text);
				}
				catch (Exception err)
				{
					string s = err.ToString();
					textTimeOutHours.Focus();
					textTimeOutHours.Text = "";
				}
			}
			this.aDive.TimeOutHours = this.textTimeOutHours.Text;
		}

		/// <summary>
		/// Pads minutes below 10, caps anything above 59 at "59", and turns bad text into "00". A
		/// blank box is not stored, so aDive keeps its old minutes.
		/// </summary>
		private void textTimeOutMinutes_Leave(object sender, System.EventArgs e)
		{
			if (textTimeOutMinutes.Text != "")
			{
				try
				{
					int min = int.Parse(textTimeOutMinutes.Text);

					if (min < 10)
					{				    
						textTimeOutMinutes.Text = "0" + min.ToString();
					}
					else if (min > 59)
					{
						textTimeOutMinutes.Text = "59";
					}

				}
				catch (Exception err)
				{
					string s=err.ToString();
					textTimeOutMinutes.Focus();
					textTimeOutMinutes.Text = "00";
				}
				this.aDive.TimeOutMinutes = this.textTimeOutMinutes.Text;
			}
		}

		/// <summary>
		/// Double.Parse uses the current culture, so the decimal separator the user types must
		/// match it.
		/// </summary>
		private void textAirStart_Leave(object sender, System.EventArgs e)
		{
			if (textAirStart.Text != "")
			{
				try
				{
					Double.Parse(textAirStart.Text);
				}
				catch (Exception err)
				{
					string s = err.ToString();
					textAirStart.Focus();
					textAirStart.Text = "";
				}
			}
			this.aDive.PressureStart = this.textAirStart.Text;
		}

		/// <summary>
		/// This runs on every change, so a partly typed value such as "-" that is not yet a number
		/// empties the box. Emptying it raises the event again, where the blank check stops it. The
		/// value is not stored here; SaveDive reads the box.
		/// </summary>
		private void textAirEnd_TextChanged(object sender, System.EventArgs e)
		{
			if (textAirEnd.Text != "")
			{
				try
				{
					Double.Parse(textAirEnd.Text);
				}
				catch (Exception err)
				{
					String s = err.ToString();
					textAirEnd.Focus();
					textAirEnd.Text = "";
				}
			}
		}

		/// <summary>
		/// Same check as the end pressure, on each change to the tank size box.
		/// </summary>
		private void textAirTankSize_TextChanged(object sender, System.EventArgs e)
		{
            if (textAirTankSize.Text != "")
            {
                try
                {
                    Double.Parse(textAirTankSize.Text);
                }
                catch (Exception err)
                {
                    String s = err.ToString();
                    textAirTankSize.Focus();
                    textAirTankSize.Text = "";
                }
            }
		}

		/// <summary>
		/// Any number the culture accepts is kept, including negative values such as "-2"; bad text
		/// empties the box before it is stored.
		/// </summary>
		private void textTemperatureAir_Leave(object sender, System.EventArgs e)
		{
			if (textTemperatureAir.Text != "")
			{
				try
				{
					double.Parse(textTemperatureAir.Text);
				}
				catch (Exception err)
				{
					string s = err.ToString();
					textTemperatureAir.Focus();
					textTemperatureAir.Text = "";
				}
			}
			aDive.TemperatureAir = this.textTemperatureAir.Text;
		}

		/// <summary>
		/// Same check and store as the air temperature, for the surface temperature box.
		/// </summary>
		private void textTemperatureSurface_Leave(object sender, System.EventArgs e)
		{
			if (textTemperatureSurface.Text != "")
			{
				try
				{
					double.Parse(textTemperatureSurface.Text);
				}
				catch (Exception err)
				{
					string s = err.ToString();
					textTemperatureSurface.Focus();
					textTemperatureSurface.Text = "";
				}
			}
			aDive.TemperatureSurface = this.textTemperatureSurface.Text;
		}

	}
}
