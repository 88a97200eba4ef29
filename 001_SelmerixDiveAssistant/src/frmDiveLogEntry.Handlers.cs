using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Selmerix.DiveAssistant
{
	public partial class frmDiveLogEntry
	{
		/// <summary>
		/// Offers the current diver's buddies, keeping the name the box shows.
		/// </summary>
		public void LoadBuddyList()
		{
			string text = comboBoxBuddy.Text;
			Buddies buddies = new Buddies(aDiver.ID);
			comboBoxBuddy.Items.Clear();
			for (int i = 0; i < buddies.Count; i++)
				comboBoxBuddy.Items.Add(buddies.getBuddy(i).ToString().Trim());
			comboBoxBuddy.Text = text;
		}

		/// <summary>
		/// Offers the stored locations, keeping the name the box shows.
		/// </summary>
		public void LoadLocations()
		{
			string text = comboBoxLocation.Text;
			comboBoxLocation.Items.Clear();
			for (int i = 0; i < formMain.locations.Count; i++)
				comboBoxLocation.Items.Add(formMain.locations.getLocation(i).location);
			comboBoxLocation.Text = text;
		}

		/// <summary>
		/// Offers the dive sites of the location named in the location box, keeping the site the
		/// box shows.
		/// </summary>
		public void LoadDiveSites()
		{
			string text = comboBoxDiveSites.Text;
			comboBoxDiveSites.Items.Clear();
			Location location = formMain.locations.getNameLocation(comboBoxLocation.Text);
			if (location != null)
			{
				DiveSites sites = new DiveSites(location.ID);
				for (int i = 0; i < sites.Count; i++)
					comboBoxDiveSites.Items.Add(sites.getDiveSite(i).Name);
			}
			comboBoxDiveSites.Text = text;
		}

		/// <summary>
		/// Offers the current diver's dive operators, keeping the name the box shows.
		/// </summary>
		private void LoadOperators()
		{
			string text = comboBoxOperator.Text;
			Operators operators = new Operators(aDiver.ID);
			comboBoxOperator.Items.Clear();
			for (int i = 0; i < operators.Count; i++)
				comboBoxOperator.Items.Add(operators.getOperator(i).Name);
			comboBoxOperator.Text = text;
		}

		/// <summary>
		/// Shows the picture of the weather chosen in the weather box, if any.
		/// </summary>
		private void SetWeatherImage()
		{
			if (comboBoxWeather.SelectedIndex >= 0)
				pictureBoxWeather.Image = imageListWeather.Images[comboBoxWeather.SelectedIndex];
		}

		/// <summary>
		/// Disables the dive's entries and the signature while the dive is locked and enables them
		/// again once it is unlocked; the lock box itself stays usable.
		/// </summary>
		private void LockDive()
		{
			foreach (TabPage page in tabControl.TabPages)
			{
				foreach (Control control in page.Controls)
				{
					if (control != groupBoxVerification)
						control.Enabled = !aDive.Locked;
				}
			}
			_signature.Enabled = !aDive.Locked;
			buttonPlan.Enabled = !aDive.Locked;
		}

		private void frmDiveLogEntry_Closing(object sender, CancelEventArgs e)
		{
			if (!buttonExit)
			{
				if (MessageBox.Show("Do you want to save the dive?", "Save Dive",
					MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
					SaveDive();
			}
		}

		private void frmDiveLogEntry_KeyDown(object sender, KeyEventArgs e)
		{
		}

		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void tabControl_KeyDown(object sender, KeyEventArgs e)
		{
		}

		private void tabNotes_Click(object sender, EventArgs e)
		{
		}

		private void buttonDiveSites_Click(object sender, EventArgs e)
		{
			FormDiveSites form = new FormDiveSites(formMain.locations.getNameLocation(comboBoxLocation.Text));
			form.MdiParent = this.MdiParent;
			form.Show();
		}

		private void buttonLocations_Click(object sender, EventArgs e)
		{
			formLocations form = new formLocations();
			form.MdiParent = this.MdiParent;
			form.Show();
		}

		private void comboBoxLocation_Leave(object sender, EventArgs e)
		{
			LoadDiveSites();
		}

		private void comboBoxLocation_SelectedIndexChanged(object sender, EventArgs e)
		{
			LoadDiveSites();
		}

		/// <summary>
		/// A new date changes the surface interval since the previous dive.
		/// </summary>
		private void dateTimePicker1_Leave(object sender, EventArgs e)
		{
			aDive.DiveDate = dateTimePicker1.Value;
			if (aDiver.AutoCalc == true)
			{
				SetSI();
				CalcPG();
			}
		}

		private void textDepth_TextChanged(object sender, EventArgs e)
		{
		}

		private void comboEndPG_Leave(object sender, EventArgs e)
		{
		}

		private void comboEndPG_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// A new start group changes the residual nitrogen and the end group.
		/// </summary>
		private void comboStartPG_Leave(object sender, EventArgs e)
		{
			aDive.PressureGroupIn = comboStartPG.Text;
			if (aDiver.AutoCalc == true)
			{
				CalcPG();
			}
		}

		private void checkSafetyStop_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void textSIHours_TextChanged(object sender, EventArgs e)
		{
		}

		private void pictureBoxWeather_Click(object sender, EventArgs e)
		{
			comboBoxWeather.Text = aDive.Weather;
			panelWeather.BringToFront();
			panelWeather.Visible = true;
		}

		private void buttonWeatherOK_Click(object sender, EventArgs e)
		{
			aDive.Weather = comboBoxWeather.Text;
			SetWeatherImage();
			panelWeather.Visible = false;
		}

		private void buttonWeatherCancel_Click(object sender, EventArgs e)
		{
			panelWeather.Visible = false;
		}

		/// <summary>
		/// Remembers the entered weight among the diver's weightings, named after the ticked
		/// protection and water, unless the diver already has that weighting.
		/// </summary>
		private void buttonWeight_Click(object sender, EventArgs e)
		{
			if (textWeights.Text == "")
				return;

			string name = "";
			foreach (Control control in groupBoxProtection.Controls)
			{
				if (((CheckBox)control).Checked)
					name += (name == "" ? "" : ", ") + control.Text;
			}
			foreach (CheckBox water in new CheckBox[] { checkConditionFresh, checkConditionSalt })
			{
				if (water.Checked)
					name += (name == "" ? "" : ", ") + water.Text;
			}
			if (name == "")
				name = textWeights.Text;

			Weightings weightings = new Weightings(aDiver.ID);
			for (int i = 0; i < weightings.Count; i++)
			{
				if (weightings.getWeighting(i).Name == name && weightings.getWeighting(i).Weight == textWeights.Text)
					return;
			}
			Weighting weighting = new Weighting(-1, aDiver.ID);
			weighting.ProvideNewID(Weightings.getNextId());
			weighting.Name = name;
			weighting.Weight = textWeights.Text;
			weighting.Save();
		}

		private void textWeights_Leave(object sender, EventArgs e)
		{
		}

		private void textVisibility_Leave(object sender, EventArgs e)
		{
		}

		private void textTemperatureBottom_Leave(object sender, EventArgs e)
		{
			if (textTemperatureBottom.Text != "")
			{
				try
				{
					double.Parse(textTemperatureBottom.Text);
				}
				catch (Exception err)
				{
					string s = err.ToString();
					textTemperatureBottom.Focus();
					textTemperatureBottom.Text = "";
				}
			}
			aDive.TemperatureBottom = textTemperatureBottom.Text;
		}

		private void checkConditionWaves_Leave(object sender, EventArgs e)
		{
		}

		private void checkConditionCurrent_Leave(object sender, EventArgs e)
		{
		}

		private void checkConditionSurge_Leave(object sender, EventArgs e)
		{
		}

		private void checkConditionBoat_Leave(object sender, EventArgs e)
		{
		}

		private void checkConditionShore_Leave(object sender, EventArgs e)
		{
		}

		private void checkConditionSalt_Leave(object sender, EventArgs e)
		{
		}

		private void checkConditionFresh_Leave(object sender, EventArgs e)
		{
		}

		private void checkConditionSurf_Leave(object sender, EventArgs e)
		{
		}

		private void checkProtectionDrySuit_Leave(object sender, EventArgs e)
		{
		}

		private void checkProtectionBoots_Leave(object sender, EventArgs e)
		{
		}

		private void checkProtectionGloves_Leave(object sender, EventArgs e)
		{
		}

		private void checkProtectionHood_Leave(object sender, EventArgs e)
		{
		}

		private void checkProtectionSemiDry_Leave(object sender, EventArgs e)
		{
		}

		private void checkProtectionWetsuit_Leave(object sender, EventArgs e)
		{
		}

		private void checkProtectionWetsuit_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void checkProtectionShorty_Leave(object sender, EventArgs e)
		{
		}

		private void checkProtectionNone_Leave(object sender, EventArgs e)
		{
		}

		private void checkBoxLock_CheckedChanged(object sender, EventArgs e)
		{
			aDive.Locked = checkBoxLock.Checked;
			LockDive();
		}

		/// <summary>
		/// Each stroke of the verifier's signature goes onto the dive at once.
		/// </summary>
		private void signature_MouseUp(object sender, MouseEventArgs e)
		{
			aDive.Signature = _signature.Signature;
		}

		/// <summary>
		/// Remembers the entered operator among the diver's operators.
		/// </summary>
		private void buttonOperators_Click(object sender, EventArgs e)
		{
			string name = comboBoxOperator.Text.Trim();
			if (name == "" || comboBoxOperator.Items.Contains(name))
				return;
			Operator anOperator = new Operator(-1, aDiver.ID);
			anOperator.ProvideNewID(Operators.getNextId());
			anOperator.Name = name;
			anOperator.Save();
			LoadOperators();
		}

		private void comboOperatorRating_Leave(object sender, EventArgs e)
		{
		}

		private void radioVerifierInstructor_Leave(object sender, EventArgs e)
		{
		}

		private void radioVerifierDiveMaster_Leave(object sender, EventArgs e)
		{
		}

		private void radioVerifierBuddy_Leave(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Remembers the entered buddy among the diver's buddies: the first word is the first
		/// name, the rest the last name.
		/// </summary>
		private void buttonBuddies_Click(object sender, EventArgs e)
		{
			string name = comboBoxBuddy.Text.Trim();
			if (name == "" || comboBoxBuddy.Items.Contains(name))
				return;
			int space = name.IndexOf(' ');
			Buddy buddy = new Buddy(-1, aDiver.ID);
			buddy.ProvideNewID(Buddies.getNextId());
			buddy.firstName = space < 0 ? name : name.Substring(0, space);
			buddy.lastName = space < 0 ? "" : name.Substring(space + 1).Trim();
			buddy.Save();
			LoadBuddyList();
		}

		private void comboBoxBuddy_Leave(object sender, EventArgs e)
		{
		}

		private void comboDiveRating_Leave(object sender, EventArgs e)
		{
		}

		private void textNotes_Leave(object sender, EventArgs e)
		{
		}

		private void contextMenuPopup_Popup(object sender, EventArgs e)
		{
		}

		private void menuItem2_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Works the dive out from the entered values: the surface interval and start group (with
		/// auto-calculation), the actual bottom time, the time out, and the residual nitrogen,
		/// total bottom time and end group.
		/// </summary>
		private void buttonPlan_Click(object sender, EventArgs e)
		{
			aDive.DiveDate = dateTimePicker1.Value;
			aDive.TimeInHours = textTimeInHours.Text;
			aDive.TimeInMinutes = textTimeInMinutes.Text;
			SetSI();
			CalcABT();
			CalcTimeOut();
			CalcPG();
		}

		/// <summary>
		/// Prints the dive as the dive log's Print does.
		/// </summary>
		private void buttonPrint_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				if (aDiver.DiverSettings.DefaultPrintTemplate)
					new Printing.DefaultPrint().PrintDive(aDive, aDiver);
				else
					new Printing.TemplatePrint().PrintDive(aDive, aDiver);
				Cursor.Current = Cursors.Default;
			}
			catch (Exception ex)
			{
				Log.LogEntry(ex.Message, "frmDiveLogEntry", "buttonPrint_Click");
				MessageBox.Show("The dive log entry could not be printed. Please check that the printer is installed, turned on and connected.", "Print Error");
			}
		}
	}
}
