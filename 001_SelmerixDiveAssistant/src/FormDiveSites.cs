using System;
using System.Drawing;
using System.Windows.Forms;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// Lists the dive sites of the location chosen in its combo. New and Edit open FormDiveSite
	/// as an MDI child beside this window; LoadLocations refills the combo and the sites.
	/// </summary>
	public class FormDiveSites : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelLocation;
		private System.Windows.Forms.ComboBox comboBoxLocation;
		private System.Windows.Forms.ListBox listDiveSites;
		private System.Windows.Forms.Button buttonNew;
		private System.Windows.Forms.Button buttonEdit;
		private System.Windows.Forms.Button buttonClose;
		private Location location;

		/// <summary>
		/// Opens on the sites of aLocation, or of the first location when it is null.
		/// </summary>
		public FormDiveSites(Location aLocation)
		{
			InitializeComponent();
			location = aLocation;
		}

		private void InitializeComponent()
		{
			this.labelLocation = new System.Windows.Forms.Label();
			this.comboBoxLocation = new System.Windows.Forms.ComboBox();
			this.listDiveSites = new System.Windows.Forms.ListBox();
			this.buttonNew = new System.Windows.Forms.Button();
			this.buttonEdit = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelLocation
			// 
			this.labelLocation.AutoSize = true;
			this.labelLocation.Location = new System.Drawing.Point(8, 11);
			this.labelLocation.Name = "labelLocation";
			this.labelLocation.Text = "Location";
			// 
			// comboBoxLocation
			// 
			this.comboBoxLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLocation.Location = new System.Drawing.Point(72, 8);
			this.comboBoxLocation.Name = "comboBoxLocation";
			this.comboBoxLocation.Size = new System.Drawing.Size(200, 21);
			this.comboBoxLocation.TabIndex = 0;
			this.comboBoxLocation.SelectedIndexChanged += new System.EventHandler(this.comboBoxLocation_SelectedIndexChanged);
			// 
			// listDiveSites
			// 
			this.listDiveSites.Location = new System.Drawing.Point(8, 40);
			this.listDiveSites.Name = "listDiveSites";
			this.listDiveSites.Size = new System.Drawing.Size(264, 160);
			this.listDiveSites.TabIndex = 1;
			this.listDiveSites.DoubleClick += new System.EventHandler(this.buttonEdit_Click);
			// 
			// buttonNew
			// 
			this.buttonNew.Location = new System.Drawing.Point(8, 208);
			this.buttonNew.Name = "buttonNew";
			this.buttonNew.TabIndex = 2;
			this.buttonNew.Text = "&New";
			this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
			// 
			// buttonEdit
			// 
			this.buttonEdit.Location = new System.Drawing.Point(88, 208);
			this.buttonEdit.Name = "buttonEdit";
			this.buttonEdit.TabIndex = 3;
			this.buttonEdit.Text = "&Edit";
			this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.Location = new System.Drawing.Point(197, 208);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.TabIndex = 4;
			this.buttonClose.Text = "Close";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// FormDiveSites
			// 
			this.ClientSize = new System.Drawing.Size(280, 239);
			this.Controls.Add(this.labelLocation);
			this.Controls.Add(this.comboBoxLocation);
			this.Controls.Add(this.listDiveSites);
			this.Controls.Add(this.buttonNew);
			this.Controls.Add(this.buttonEdit);
			this.Controls.Add(this.buttonClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "FormDiveSites";
			this.Text = "Dive Sites";
			this.Load += new System.EventHandler(this.FormDiveSites_Load);
			this.ResumeLayout(false);
		}

		private void FormDiveSites_Load(object sender, System.EventArgs e)
		{
			LoadLocations();
		}

		/// <summary>
		/// Refills the location combo from formMain.locations, keeping the chosen location, and
		/// then its dive sites.
		/// </summary>
		public void LoadLocations()
		{
			Location chosen = location;
			comboBoxLocation.Items.Clear();
			for (int i = 0; i < formMain.locations.Count; i++)
				comboBoxLocation.Items.Add(formMain.locations.getLocation(i));
			if (chosen != null && comboBoxLocation.Items.Contains(chosen))
				comboBoxLocation.SelectedItem = chosen;
			else if (comboBoxLocation.Items.Count > 0)
				comboBoxLocation.SelectedIndex = 0;
			LoadDiveSites();
		}

		/// <summary>
		/// Lists the stored sites of the chosen location.
		/// </summary>
		public void LoadDiveSites()
		{
			listDiveSites.Items.Clear();
			location = (Location)comboBoxLocation.SelectedItem;
			if (location == null)
				return;
			DiveSites sites = new DiveSites(location.ID);
			for (int i = 0; i < sites.Count; i++)
				listDiveSites.Items.Add(sites.getDiveSite(i));
		}

		private void comboBoxLocation_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			LoadDiveSites();
		}

		/// <summary>
		/// A new site gets its id now and belongs to the chosen location; with no location there
		/// is nothing to add it to.
		/// </summary>
		private void buttonNew_Click(object sender, System.EventArgs e)
		{
			if (location == null)
				return;
			DiveSite site = new DiveSite(-1);
			site.ProvideNewID(DiveSites.getNextId());
			site.LocationId = location.ID;
			ShowDiveSite(site);
		}

		private void buttonEdit_Click(object sender, System.EventArgs e)
		{
			if (listDiveSites.SelectedItem != null)
				ShowDiveSite((DiveSite)listDiveSites.SelectedItem);
		}

		private void ShowDiveSite(DiveSite site)
		{
			FormDiveSite form = new FormDiveSite(site);
			form.MdiParent = this.MdiParent;
			form.Show();
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
