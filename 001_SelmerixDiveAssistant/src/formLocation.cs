/*
 * Dialog that edits one Location's name, state and country. OK saves and closes, Cancel closes
 * without saving, and any other close asks whether to save. Saving writes the fields back, saves
 * the Location, adds it to formMain.locations if it had no name before, and asks each open MDI
 * sibling that lists locations to reload.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// Summary description for formLocation.
	/// </summary>
	public class formLocation : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Label labLocation;
		private System.Windows.Forms.TextBox textLocation;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBoxCountry;
		private System.Windows.Forms.TextBox textBoxState;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set by both buttons so the Closing handler skips the save prompt.
		/// </summary>
		private bool buttonExit = false;
		private Location location;
		public formLocation(Location aLocation)
		{
			InitializeComponent();
			location = aLocation;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formLocation));
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.labLocation = new System.Windows.Forms.Label();
			this.textLocation = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxState = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBoxCountry = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(200, 88);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(120, 88);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// labLocation
			// 
			this.labLocation.AutoSize = true;
			this.labLocation.Location = new System.Drawing.Point(8, 8);
			this.labLocation.Name = "labLocation";
			this.labLocation.Size = new System.Drawing.Size(48, 13);
			this.labLocation.TabIndex = 10;
			this.labLocation.Text = "Location";
			// 
			// textLocation
			// 
			this.textLocation.Location = new System.Drawing.Point(72, 8);
			this.textLocation.Name = "textLocation";
			this.textLocation.Size = new System.Drawing.Size(200, 20);
			this.textLocation.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(32, 13);
			this.label1.TabIndex = 12;
			this.label1.Text = "State";
			// 
			// textBoxState
			// 
			this.textBoxState.Location = new System.Drawing.Point(72, 32);
			this.textBoxState.Name = "textBoxState";
			this.textBoxState.Size = new System.Drawing.Size(200, 20);
			this.textBoxState.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(43, 13);
			this.label2.TabIndex = 14;
			this.label2.Text = "Country";
			// 
			// comboBoxCountry
			// 
			this.comboBoxCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCountry.Location = new System.Drawing.Point(72, 56);
			this.comboBoxCountry.Name = "comboBoxCountry";
			this.comboBoxCountry.Size = new System.Drawing.Size(200, 21);
			this.comboBoxCountry.TabIndex = 3;
			// 
			// formLocation
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(282, 120);
			this.Controls.Add(this.comboBoxCountry);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBoxState);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labLocation);
			this.Controls.Add(this.textLocation);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "formLocation";
			this.ShowInTaskbar = false;
			this.Text = "Location";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.formLocation_Closing);
			this.Load += new System.EventHandler(this.formLocation_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			buttonExit = true;
			this.Close();
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			SaveLocation();
			buttonExit = true;
			this.Close();
		}


		private void SaveLocation()
		{
			// A location with no name yet counts as new and is added to the shared list only after
			// its first save.
			bool newLocation = false;
			if (location.location == null || location.location == "") 
				newLocation = true;

			location.location = textLocation.Text; 
			location.State = textBoxState.Text;
			location.Country = comboBoxCountry.Text;
			location.LastUpdated = DateTime.Now;
			location.Save();
			if (newLocation)
				formMain.locations.Add(location);
			LoadLocations();
		}

		private void formLocation_Load(object sender, System.EventArgs e)
		{
			Country aCountry;
			textLocation.Focus();
			
			if (location.location == null || location.location == "")
				this.Text = "Location";
			else
				this.Text = "Location - " + location.location;
			textLocation.Text = location.location;
			textBoxState.Text = location.State;
			// The combo is filled before its Text is set, since a DropDownList combo can only show
			// an item it holds.
			for (int i = 0; i < Countries.Count; i++)
			{
				aCountry = Countries.GetCountry(i);
				comboBoxCountry.Items.Add(aCountry);
			}
			comboBoxCountry.Text = location.Country;
		}
	
		public void LoadLocations()
		{
			Form objForm;
			Form[] MdiForms;
		
			// Needs the form to be an MDI child; with no MdiParent this line throws.
			MdiForms = MdiParent.MdiChildren;
			for (int i = 0; i < MdiForms.Length; i++)
			{
				objForm = MdiForms[i];
				if (objForm is formLocations)
				{
					((formLocations)objForm).loadLocations();
				}
				else 
					if (objForm is FormDiveSite)
				{
					((FormDiveSite)objForm).LoadLocations();
				}
				else 
					if (objForm is FormDiveSites)
				{
					((FormDiveSites)objForm).LoadLocations();
				}
				else 
					if (objForm is frmDiveLogEntry)
				{
					((frmDiveLogEntry)objForm).LoadLocations();
				}
			}
		}

		private void formLocation_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!buttonExit)
			{
				// The close is never cancelled, so No closes without saving.
				DialogResult saveChanges = MessageBox.Show("Do you want to save the Location?", "Save Location", 
					MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
				if (saveChanges == DialogResult.Yes)
					SaveLocation();
			}
		}
	}
}
