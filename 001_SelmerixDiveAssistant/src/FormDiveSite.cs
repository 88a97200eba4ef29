/*
 * The dive site given to the constructor is read into the controls on Load and written back only
 * by OK, so Cancel leaves it unchanged in memory and in storage. LoadLocations is public so the
 * combo can be refilled while the form stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// Edits one dive site: its name and its location, chosen from formMain.locations. OK saves
	/// it and refreshes the open dive sites windows and the entry forms' dive site combos.
	/// </summary>
	public class FormDiveSite : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.TextBox textName;
		private System.Windows.Forms.Label labelLocation;
		private System.Windows.Forms.ComboBox comboBoxLocation;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private DiveSite site;

		public FormDiveSite(DiveSite aSite)
		{
			InitializeComponent();
			site = aSite;
		}

		private void InitializeComponent()
		{
			this.labelName = new System.Windows.Forms.Label();
			this.textName = new System.Windows.Forms.TextBox();
			this.labelLocation = new System.Windows.Forms.Label();
			this.comboBoxLocation = new System.Windows.Forms.ComboBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.AutoSize = true;
			this.labelName.Location = new System.Drawing.Point(8, 11);
			this.labelName.Name = "labelName";
			this.labelName.Text = "Dive Site";
			// 
			// textName
			// 
			this.textName.Location = new System.Drawing.Point(72, 8);
			this.textName.Name = "textName";
			this.textName.Size = new System.Drawing.Size(200, 20);
			this.textName.TabIndex = 1;
			// 
			// labelLocation
			// 
			this.labelLocation.AutoSize = true;
			this.labelLocation.Location = new System.Drawing.Point(8, 35);
			this.labelLocation.Name = "labelLocation";
			this.labelLocation.Text = "Location";
			// 
			// comboBoxLocation
			// 
			this.comboBoxLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLocation.Location = new System.Drawing.Point(72, 32);
			this.comboBoxLocation.Name = "comboBoxLocation";
			this.comboBoxLocation.Size = new System.Drawing.Size(200, 21);
			this.comboBoxLocation.TabIndex = 2;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(120, 64);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(200, 64);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// FormDiveSite
			// 
			this.AcceptButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(282, 96);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textName);
			this.Controls.Add(this.labelLocation);
			this.Controls.Add(this.comboBoxLocation);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDiveSite";
			this.Text = "Dive Site";
			this.Load += new System.EventHandler(this.FormDiveSite_Load);
			this.ResumeLayout(false);
		}

		private void FormDiveSite_Load(object sender, System.EventArgs e)
		{
			// A site with an empty name keeps the plain title.
			if (site.Name != "")
				this.Text = "Dive Site - " + site.Name;
			textName.Text = site.Name;
			LoadLocations();
		}

		/// <summary>
		/// Refills the location combo from formMain.locations, keeping the chosen location (at
		/// first the site's own).
		/// </summary>
		public void LoadLocations()
		{
			int locationId = site.LocationId;
			// On a refill the current choice wins over the stored LocationId, which only OK writes
			// back.
			if (comboBoxLocation.SelectedItem != null)
				locationId = ((Location)comboBoxLocation.SelectedItem).ID;
			comboBoxLocation.Items.Clear();
			for (int i = 0; i < formMain.locations.Count; i++)
			{
				comboBoxLocation.Items.Add(formMain.locations.getLocation(i));
				// When no location matches, the combo stays unselected and OK keeps the site's old
				// LocationId.
				if (formMain.locations.getLocation(i).ID == locationId)
					comboBoxLocation.SelectedIndex = i;
			}
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			site.Name = textName.Text;
			if (comboBoxLocation.SelectedItem != null)
				site.LocationId = ((Location)comboBoxLocation.SelectedItem).ID;
			site.LastUpdated = DateTime.Now;
			site.Save();
			// OK needs MdiParent set, as FormDiveSites.ShowDiveSite does, because it walks the
			// sibling windows.
			foreach (Form child in MdiParent.MdiChildren)
			{
				if (child is FormDiveSites)
					((FormDiveSites)child).LoadDiveSites();
				else if (child is frmDiveLogEntry)
					((frmDiveLogEntry)child).LoadDiveSites();
			}
			Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
