/*
 * Window listing the locations held in the shared formMain.locations, in three columns. New, Edit
 * and double-click open a formLocation window beside this one under the same MDI parent. The list
 * changes only when loadLocations runs, on Load or when called from elsewhere.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// Lists the current diver's locations (formMain.locations). New and Edit open formLocation
	/// as an MDI child beside this window; it calls loadLocations after a save.
	/// </summary>
	public class formLocations : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView listLocations;
		private System.Windows.Forms.Button buttonNew;
		private System.Windows.Forms.Button buttonEdit;
		private System.Windows.Forms.Button buttonClose;

		public formLocations()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.listLocations = new System.Windows.Forms.ListView();
			this.buttonNew = new System.Windows.Forms.Button();
			this.buttonEdit = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listLocations
			// 
			this.listLocations.FullRowSelect = true;
			this.listLocations.HideSelection = false;
			this.listLocations.Location = new System.Drawing.Point(8, 8);
			this.listLocations.MultiSelect = false;
			this.listLocations.Name = "listLocations";
			this.listLocations.Size = new System.Drawing.Size(416, 240);
			this.listLocations.TabIndex = 0;
			this.listLocations.View = System.Windows.Forms.View.Details;
			this.listLocations.Columns.Add("Location", 160, HorizontalAlignment.Left);
			this.listLocations.Columns.Add("State", 110, HorizontalAlignment.Left);
			this.listLocations.Columns.Add("Country", 120, HorizontalAlignment.Left);
			this.listLocations.DoubleClick += new System.EventHandler(this.buttonEdit_Click);
			// 
			// buttonNew
			// 
			this.buttonNew.Location = new System.Drawing.Point(8, 256);
			this.buttonNew.Name = "buttonNew";
			this.buttonNew.TabIndex = 1;
			this.buttonNew.Text = "&New";
			this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
			// 
			// buttonEdit
			// 
			this.buttonEdit.Location = new System.Drawing.Point(88, 256);
			this.buttonEdit.Name = "buttonEdit";
			this.buttonEdit.TabIndex = 2;
			this.buttonEdit.Text = "&Edit";
			this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.Location = new System.Drawing.Point(349, 256);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.TabIndex = 3;
			this.buttonClose.Text = "Close";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// formLocations
			// 
			this.ClientSize = new System.Drawing.Size(432, 287);
			this.Controls.Add(this.listLocations);
			this.Controls.Add(this.buttonNew);
			this.Controls.Add(this.buttonEdit);
			this.Controls.Add(this.buttonClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "formLocations";
			this.Text = "Locations";
			this.Load += new System.EventHandler(this.formLocations_Load);
			this.ResumeLayout(false);
		}

		private void formLocations_Load(object sender, System.EventArgs e)
		{
			loadLocations();
		}

		/// <summary>
		/// Refills the list from formMain.locations; each row's Tag holds its Location.
		/// </summary>
		public void loadLocations()
		{
			listLocations.Items.Clear();
			for (int i = 0; i < formMain.locations.Count; i++)
			{
				Location location = formMain.locations.getLocation(i);
				ListViewItem lvi = listLocations.Items.Add(location.location);
				lvi.Tag = location;
				lvi.SubItems.Add(location.State);
				lvi.SubItems.Add(location.Country);
			}
		}

		/// <summary>
		/// A new location gets its id now and belongs to the current diver; formLocation adds it
		/// to formMain.locations once it is saved.
		/// </summary>
		private void buttonNew_Click(object sender, System.EventArgs e)
		{
			// The id comes from the shared Locations counter, which counts from 0 unless
			// Locations.LoadMaxId has already run, as formMain.LoadData does.
			Location location = new Location(-1);
			location.ProvideNewID(Locations.getNextId());
			// The new location belongs to whichever diver is current at the moment of the click.
			location.DiverId = formMain.DiverList.getCurrentDiver();
			ShowLocation(location);
		}

		private void buttonEdit_Click(object sender, System.EventArgs e)
		{
			// Edit with nothing selected does nothing. MultiSelect is off, so at most one row is
			// selected.
			if (listLocations.SelectedItems.Count > 0)
				ShowLocation((Location)listLocations.SelectedItems[0].Tag);
		}

		private void ShowLocation(Location location)
		{
			formLocation form = new formLocation(location);
			// The MDI parent is copied from this window. If this window has none, the editor opens
			// as a top-level window.
			form.MdiParent = this.MdiParent;
			form.Show();
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
