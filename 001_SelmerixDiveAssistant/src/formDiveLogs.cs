/*
 * Shows the dives held in formMain.dives in a sortable list, with count, last dive number, total
 * and average time below it. LoadDives and LoadStatistics rebuild both views from that shared
 * collection. Every change made here (delete, clone) calls both of them again. New and Edit open
 * frmDiveLogEntry windows as children of this window's MdiParent. Static fields keep the last sort
 * across instances and mark whether a dive log window is already open; formUse sets that mark and
 * the Closed handler clears it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Selmerix.DiveAssistant
{
	public class formDiveLogs : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ContextMenu contextMenuList;
		private System.Windows.Forms.MenuItem menuNew;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuDelete;
		private System.Windows.Forms.ListView listDiveLog;
		private System.Windows.Forms.ColumnHeader columnDiveNumber;
		private System.Windows.Forms.ColumnHeader columnDate;
		private System.Windows.Forms.ColumnHeader columnLocation;
		private System.Windows.Forms.ColumnHeader columnSite;
		private System.Windows.Forms.MenuItem menuUpdate;
		private System.Windows.Forms.GroupBox groupStats;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonUpdate;
		private System.Windows.Forms.Button buttonNew;
		private System.Windows.Forms.GroupBox groupBoxDives;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label labelTotalDives;
		private System.Windows.Forms.Label labelLastDive;
		private System.Windows.Forms.Label labelTotalTime;
		private System.Windows.Forms.Label labelAvgTime;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuDuplicate;
		private System.Windows.Forms.Button buttonDuplicate;
		/// <summary>
		/// Created in InitializeListView and installed as the list's ListViewItemSorter, so
		/// changing its SortColumn or Order and calling Sort reorders the rows.
		/// </summary>
		private ListViewColumnDivesSorter lvwColumnSorter;
		private Diver pDiver;
		/// <summary>
		/// Null when the parameterless constructor is used; delete and close then skip refreshing
		/// parent.fStatistics.
		/// </summary>
		private formMain parent;

		/// <summary>
		/// Static, so it is shared by every formDiveLogs instance rather than kept per window.
		/// </summary>
		private static bool isUsed=false;
		private System.Windows.Forms.Button buttonPrint;
		private System.Windows.Forms.MenuItem menuItemPrint;
		private System.Drawing.Printing.PrintDocument printDocument1;
		private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
		private System.Windows.Forms.PrintDialog printDialog1;
		private System.Windows.Forms.MenuItem menuItemCloneDiveToDiver;

		/// <summary>
		/// Static so a newly opened window sorts as the last one did; LoadDives skips re-sorting
		/// only when this is -1, and the start value 0 sorts ascending by dive number.
		/// </summary>
		private static int sortColumn=0;
		private static SortOrder sortOrder=SortOrder.Ascending;
		private System.Windows.Forms.Button buttonClose;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public formDiveLogs()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			InitializeListView();
		}

		/// <summary>
		/// Stores the owning main form so that deleting and closing can refresh its statistics
		/// window.
		/// </summary>
		public formDiveLogs(formMain parent)
		{
			this.parent=parent;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			InitializeListView();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formDiveLogs));
			this.contextMenuList = new System.Windows.Forms.ContextMenu();
			this.menuNew = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuUpdate = new System.Windows.Forms.MenuItem();
			this.menuDelete = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuDuplicate = new System.Windows.Forms.MenuItem();
			this.menuItemCloneDiveToDiver = new System.Windows.Forms.MenuItem();
			this.menuItemPrint = new System.Windows.Forms.MenuItem();
			this.groupStats = new System.Windows.Forms.GroupBox();
			this.labelAvgTime = new System.Windows.Forms.Label();
			this.labelTotalTime = new System.Windows.Forms.Label();
			this.labelLastDive = new System.Windows.Forms.Label();
			this.labelTotalDives = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBoxDives = new System.Windows.Forms.GroupBox();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.buttonDuplicate = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.buttonUpdate = new System.Windows.Forms.Button();
			this.buttonNew = new System.Windows.Forms.Button();
			this.listDiveLog = new System.Windows.Forms.ListView();
			this.columnDiveNumber = new System.Windows.Forms.ColumnHeader();
			this.columnDate = new System.Windows.Forms.ColumnHeader();
			this.columnLocation = new System.Windows.Forms.ColumnHeader();
			this.columnSite = new System.Windows.Forms.ColumnHeader();
			this.printDocument1 = new System.Drawing.Printing.PrintDocument();
			this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
			this.printDialog1 = new System.Windows.Forms.PrintDialog();
			this.buttonClose = new System.Windows.Forms.Button();
			this.groupStats.SuspendLayout();
			this.groupBoxDives.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenuList
			// 
			this.contextMenuList.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.menuNew,
																							this.menuItem5,
																							this.menuUpdate,
																							this.menuDelete,
																							this.menuItem1,
																							this.menuDuplicate,
																							this.menuItemCloneDiveToDiver,
																							this.menuItemPrint});
			// 
			// menuNew
			// 
			this.menuNew.Index = 0;
			this.menuNew.Text = "&New";
			this.menuNew.Click += new System.EventHandler(this.menuNew_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 1;
			this.menuItem5.Text = "-";
			// 
			// menuUpdate
			// 
			this.menuUpdate.Index = 2;
			this.menuUpdate.Text = "&Edit";
			this.menuUpdate.Click += new System.EventHandler(this.menuUpdate_Click);
			// 
			// menuDelete
			// 
			this.menuDelete.Index = 3;
			this.menuDelete.Text = "&Delete";
			this.menuDelete.Click += new System.EventHandler(this.menuDelete_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 4;
			this.menuItem1.Text = "-";
			// 
			// menuDuplicate
			// 
			this.menuDuplicate.Index = 5;
			this.menuDuplicate.Text = "&Clone";
			this.menuDuplicate.Click += new System.EventHandler(this.menuDuplicate_Click);
			// 
			// menuItemCloneDiveToDiver
			// 
			this.menuItemCloneDiveToDiver.Index = 6;
			this.menuItemCloneDiveToDiver.Text = "Clone To &Diver";
			this.menuItemCloneDiveToDiver.Click += new System.EventHandler(this.menuItemCloneDiveToDiver_Click);
			// 
			// menuItemPrint
			// 
			this.menuItemPrint.Index = 7;
			this.menuItemPrint.Text = "&Print";
			this.menuItemPrint.Click += new System.EventHandler(this.menuItemPrint_Click);
			// 
			// groupStats
			// 
			this.groupStats.Controls.Add(this.labelAvgTime);
			this.groupStats.Controls.Add(this.labelTotalTime);
			this.groupStats.Controls.Add(this.labelLastDive);
			this.groupStats.Controls.Add(this.labelTotalDives);
			this.groupStats.Controls.Add(this.label6);
			this.groupStats.Controls.Add(this.label3);
			this.groupStats.Controls.Add(this.label2);
			this.groupStats.Controls.Add(this.label1);
			this.groupStats.Location = new System.Drawing.Point(8, 240);
			this.groupStats.Name = "groupStats";
			this.groupStats.Size = new System.Drawing.Size(384, 56);
			this.groupStats.TabIndex = 4;
			this.groupStats.TabStop = false;
			this.groupStats.Text = "Details";
			this.groupStats.Enter += new System.EventHandler(this.groupStats_Enter);
			// 
			// labelAvgTime
			// 
			this.labelAvgTime.Location = new System.Drawing.Point(256, 32);
			this.labelAvgTime.Name = "labelAvgTime";
			this.labelAvgTime.Size = new System.Drawing.Size(96, 16);
			this.labelAvgTime.TabIndex = 11;
			this.labelAvgTime.Text = "Avgtime";
			// 
			// labelTotalTime
			// 
			this.labelTotalTime.Location = new System.Drawing.Point(256, 16);
			this.labelTotalTime.Name = "labelTotalTime";
			this.labelTotalTime.Size = new System.Drawing.Size(104, 16);
			this.labelTotalTime.TabIndex = 10;
			this.labelTotalTime.Text = "Time";
			// 
			// labelLastDive
			// 
			this.labelLastDive.Location = new System.Drawing.Point(70, 32);
			this.labelLastDive.Name = "labelLastDive";
			this.labelLastDive.Size = new System.Drawing.Size(48, 16);
			this.labelLastDive.TabIndex = 7;
			this.labelLastDive.Text = "Last";
			// 
			// labelTotalDives
			// 
			this.labelTotalDives.Location = new System.Drawing.Point(70, 16);
			this.labelTotalDives.Name = "labelTotalDives";
			this.labelTotalDives.Size = new System.Drawing.Size(48, 16);
			this.labelTotalDives.TabIndex = 6;
			this.labelTotalDives.Text = "Total";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(8, 32);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(52, 13);
			this.label6.TabIndex = 5;
			this.label6.Text = "Last Dive";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(176, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(77, 13);
			this.label3.TabIndex = 2;
			this.label3.Text = "Avg Dive Time";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(176, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(82, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "Total Dive Time";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(61, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Total Dives";
			// 
			// groupBoxDives
			// 
			this.groupBoxDives.Controls.Add(this.buttonPrint);
			this.groupBoxDives.Controls.Add(this.buttonDuplicate);
			this.groupBoxDives.Controls.Add(this.buttonDelete);
			this.groupBoxDives.Controls.Add(this.buttonUpdate);
			this.groupBoxDives.Controls.Add(this.buttonNew);
			this.groupBoxDives.Controls.Add(this.listDiveLog);
			this.groupBoxDives.Location = new System.Drawing.Point(8, 0);
			this.groupBoxDives.Name = "groupBoxDives";
			this.groupBoxDives.Size = new System.Drawing.Size(384, 240);
			this.groupBoxDives.TabIndex = 5;
			this.groupBoxDives.TabStop = false;
			this.groupBoxDives.Text = "Dives";
			// 
			// buttonPrint
			// 
			this.buttonPrint.Location = new System.Drawing.Point(8, 208);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(64, 23);
			this.buttonPrint.TabIndex = 9;
			this.buttonPrint.Text = "&Print";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// buttonDuplicate
			// 
			this.buttonDuplicate.Location = new System.Drawing.Point(80, 208);
			this.buttonDuplicate.Name = "buttonDuplicate";
			this.buttonDuplicate.Size = new System.Drawing.Size(64, 23);
			this.buttonDuplicate.TabIndex = 2;
			this.buttonDuplicate.Text = "&Clone";
			this.buttonDuplicate.Click += new System.EventHandler(this.buttonDuplicate_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.Location = new System.Drawing.Point(312, 208);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(64, 23);
			this.buttonDelete.TabIndex = 5;
			this.buttonDelete.Text = "&Delete";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// buttonUpdate
			// 
			this.buttonUpdate.Location = new System.Drawing.Point(240, 208);
			this.buttonUpdate.Name = "buttonUpdate";
			this.buttonUpdate.Size = new System.Drawing.Size(64, 23);
			this.buttonUpdate.TabIndex = 4;
			this.buttonUpdate.Text = "&Edit";
			this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
			// 
			// buttonNew
			// 
			this.buttonNew.Location = new System.Drawing.Point(168, 208);
			this.buttonNew.Name = "buttonNew";
			this.buttonNew.Size = new System.Drawing.Size(64, 23);
			this.buttonNew.TabIndex = 3;
			this.buttonNew.Text = "&New";
			this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
			// 
			// listDiveLog
			// 
			this.listDiveLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.columnDiveNumber,
																						  this.columnDate,
																						  this.columnLocation,
																						  this.columnSite});
			this.listDiveLog.ContextMenu = this.contextMenuList;
			this.listDiveLog.Location = new System.Drawing.Point(8, 16);
			this.listDiveLog.Name = "listDiveLog";
			this.listDiveLog.Size = new System.Drawing.Size(368, 184);
			this.listDiveLog.TabIndex = 1;
			this.listDiveLog.UseCompatibleStateImageBehavior = false;
			this.listDiveLog.View = System.Windows.Forms.View.Details;
			this.listDiveLog.DoubleClick += new System.EventHandler(this.listDiveLog_DoubleClick);
			this.listDiveLog.SelectedIndexChanged += new System.EventHandler(this.listDiveLog_SelectedIndexChanged_1);
			this.listDiveLog.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listDiveLog_ColumnClick);
			this.listDiveLog.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listDiveLog_KeyPress);
			// 
			// columnDiveNumber
			// 
			this.columnDiveNumber.Text = "No.";
			this.columnDiveNumber.Width = 35;
			// 
			// columnDate
			// 
			this.columnDate.Text = "Date";
			this.columnDate.Width = 73;
			// 
			// columnLocation
			// 
			this.columnLocation.Text = "Location";
			this.columnLocation.Width = 118;
			// 
			// columnSite
			// 
			this.columnSite.Text = "Site";
			this.columnSite.Width = 122;
			// 
			// printPreviewDialog1
			// 
			this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
			this.printPreviewDialog1.Enabled = true;
			this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
			this.printPreviewDialog1.Name = "printPreviewDialog1";
			this.printPreviewDialog1.Visible = false;
			// 
			// buttonClose
			// 
			this.buttonClose.Location = new System.Drawing.Point(320, 304);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 7;
			this.buttonClose.Text = "&Close";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// formDiveLogs
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(402, 336);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.groupBoxDives);
			this.Controls.Add(this.groupStats);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "formDiveLogs";
			this.Text = "Dive Log";
			this.Load += new System.EventHandler(this.formDiveLogs_Load);
			this.Closed += new System.EventHandler(this.formDiveLogs_Closed);
			this.groupStats.ResumeLayout(false);
			this.groupStats.PerformLayout();
			this.groupBoxDives.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Must run after InitializeComponent, which creates listDiveLog; FullRowSelect lets a
		/// click on any column select the whole dive.
		/// </summary>
		public void InitializeListView()
		{
			listDiveLog.FullRowSelect = true;
			lvwColumnSorter = new ListViewColumnDivesSorter();
			listDiveLog.ListViewItemSorter = lvwColumnSorter;
		}

		#region Event Handlers

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Clears and refills the list from formMain.dives; each item's Tag holds its Dive, which
		/// the edit, delete, clone and print handlers read back, and the sub-items follow the
		/// column order No., Date, Location, Site.
		/// </summary>
		public void LoadDives()
		{
			listDiveLog.Items.Clear();

			for(int c=0;c<formMain.dives.Count;c++)
			{
				Dive dive = formMain.dives.getDive(c);

				ListViewItem lvi = new ListViewItem(dive.DiveNo.ToString());
				lvi.Tag = dive;

				lvi.SubItems.Add(dive.DiveDate.ToShortDateString());
				lvi.SubItems.Add(dive.Location);
				lvi.SubItems.Add(dive.Site);

				listDiveLog.Items.Add(lvi);
			}

			// Adding items does not reorder them, so the saved column and direction are pushed
			// into the sorter and applied here.
			if (sortColumn!=-1)
			{
				lvwColumnSorter.SortColumn = sortColumn;
				lvwColumnSorter.Order = sortOrder;
				listDiveLog.Sort();
			}
		}

		/// <summary>
		/// Splits the total minutes into hours and minutes; for example 135 minutes becomes 135 /
		/// 60 = 2 and 135 % 60 = 15, shown as "2 hrs 15 mins".
		/// </summary>
		public void LoadStatistics()
		{
			int diveHours=0;
			int diveMins=0;
			int totaldivetime=0;	//  total dive time in minutes

			totaldivetime = formMain.dives.totalDiveTime();
			diveHours = totaldivetime / 60;
			diveMins = totaldivetime % 60;

			int totaldives = formMain.dives.TotalDives;

			loadTotalDives(totaldives);
			loadLastDive();
			loadTotalDiveTime(diveHours, diveMins);
			loadAvgDiveTime(totaldives, totaldivetime);
		}

		#endregion

		#region Methods

		private void formDiveLogs_Load(object sender, System.EventArgs e)
		{
			// Looks up the current diver by the id returned from getCurrentDiver.
			pDiver = formMain.DiverList.getIdDiver(formMain.DiverList.getCurrentDiver());
			listDiveLog.Focus();
			LoadDives();
			LoadStatistics();
		}

		private void loadTotalDives(int totalDives)
		{
			labelTotalDives.Text = totalDives.ToString();
		}

		private void loadLastDive()
		{
			labelLastDive.Text = formMain.dives.MaxDiveNo.ToString();
		}

		private void loadTotalDiveTime(int hours, int minutes)
		{
			labelTotalTime.Text = hours + " hrs " + minutes + " mins";
		}

		private void loadAvgDiveTime(int dives, int diveTime)
		{
			// Integer division throughout, so 250 minutes over 3 dives gives 83 minutes, shown as
			// "1 hrs 23 mins"; with zero dives the division is skipped and "0" is shown.
			if (dives!=0)
			{
				int hrs = diveTime/dives / 60;
				int mins = diveTime/dives % 60;
				labelAvgTime.Text = hrs + " hrs " + mins + " mins";
			}
			else
			{
				labelAvgTime.Text = "0";
			}
		}

		#endregion

		/// <summary>
		/// Returns true while no dive log window is open and marks it as in use;
		/// formDiveLogs_Closed clears the flag again.
		/// </summary>
		public static bool formUse()
		{
			if (isUsed)
				return false;
			else
			{
				isUsed = true;
				return true;
			}
		}

		private void formDiveLogs_Closed(object sender, System.EventArgs e)
		{
			// Clearing the shared flag lets formUse allow the next dive log window to open.
			isUsed = false;
		}

		private void listDiveLog_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void menuDelete_Click(object sender, System.EventArgs e)
		{
			buttonDelete_Click(sender, e);
		}

		/// <summary>
		/// Opens only the first selected dive. If an entry window for it is already open among the
		/// MDI children, that window is brought forward; otherwise a new one is created with the
		/// edit flag set.
		/// </summary>
		private void buttonUpdate_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			
			Dive dive;
			frmDiveLogEntry frmSub = null;

			try
			{
				if (listDiveLog.SelectedIndices.Count>0)
				{
					dive = (Dive)listDiveLog.SelectedItems[0].Tag;
					
					// MdiParent must be set by whoever opens this window; if it is null this
					// throws, and the catch logs it and tells the user.
					foreach(Form child in MdiParent.MdiChildren)
					{
						if(child is frmDiveLogEntry) 
						{
							// Matching relies on the child's caption being exactly this text with
							// the dive number.
							if (child.Text =="Dive Log Entry - Dive " + dive.DiveNo) 
							{
								frmSub = (frmDiveLogEntry)child;
								break;
							}
						}
					}

					if (frmSub != null) 
					{
						frmSub.Show();
						frmSub.Focus();
					}
					else
					{
						frmSub = new frmDiveLogEntry(this, true, dive);
						frmSub.MdiParent=this.MdiParent;
						frmSub.Show();
					}
				}
			}
			catch (Exception ex)
			{
				Log.LogEntry(ex.Message,"formDiveLogs","buttonUpdate_Click");
				Cursor.Current = Cursors.Default;
				MessageBox.Show("The dive log entry could not be opened.", "Edit Error");
			}
		}

		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			// The question is asked before the selection is checked, so answering Yes with nothing
			// selected changes nothing.
			DialogResult result = MessageBox.Show("Do you want to delete the dive?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button1); 
			if (result == DialogResult.Yes) 
			{ 
				if (listDiveLog.SelectedIndices.Count>0)
				{
					Dive dive = (Dive)listDiveLog.SelectedItems[0].Tag;
					// Deletes by ID, then rebuilds the list and statistics, because the existing
					// items still hold the removed Dive in their Tags.
					formMain.dives.DeleteDive(dive.ID);
					LoadDives();
					LoadStatistics();

					if (parent!=null)
					{
						parent.fStatistics.LoadStatistics();
					}
				}
			}
		}

		private void buttonNew_Click(object sender, System.EventArgs e)
		{
			// Unregistered use is allowed while there are at most 10 dives, so an 11th can still
			// be started at exactly 10; above that the popup is shown instead.
			if (formMain.registration.isRegistered() || formMain.dives.Count<=10)
			{
				Dive dive = new Dive();
				// The new dive gets a fresh ID, the current diver, the next dive number and
				// today's date; it is neither saved nor added to formMain.dives here, only handed
				// to the entry form with the edit flag false.
				dive.ID = Dives.getNextId();
				dive.DiverId = formMain.DiverList.getCurrentDiver();
				dive.DiveNo = formMain.dives.getNextDiveNo();
				dive.DiveDate = DateTime.Now;

				frmDiveLogEntry frmSub = new frmDiveLogEntry(this, false, dive);
				frmSub.MdiParent=this.MdiParent;
				frmSub.Show();
			}
			else
			{
				formUnregisteredPopup frmPopup = new formUnregisteredPopup();
				frmPopup.ShowDialog();
			}
		}

		private void menuNew_Click(object sender, System.EventArgs e)
		{
			buttonNew_Click(sender, e);
		}

		private void menuUpdate_Click(object sender, System.EventArgs e)
		{
			buttonUpdate_Click(sender, e);
		}

		private void listDiveLog_SelectedIndexChanged_1(object sender, System.EventArgs e)
		{
		
		}

		private void listDiveLog_DoubleClick(object sender, System.EventArgs e)
		{
			buttonUpdate_Click(sender, e);		
		}

		private void groupStats_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void buttonDuplicate_Click(object sender, System.EventArgs e)
		{
			if (formMain.registration.isRegistered() || formMain.dives.Count<=10)
			{
				if (listDiveLog.SelectedIndices.Count>0)
				{			
					Dive dive = (Dive)listDiveLog.SelectedItems[0].Tag;

					// The next free number is offered as a default in the dialog, and the value
					// read back after OK replaces it.
					int diveno = formMain.dives.getNextDiveNo();

					formDiveDuplicate frmDup = new formDiveDuplicate();
					frmDup.DiveNo = diveno;
					DialogResult result = frmDup.ShowDialog(this);
					if (result == DialogResult.OK) 
					{
						diveno = frmDup.DiveNo;
						
						// The copy is saved and added to the shared collection before the list is
						// rebuilt, so it appears in the list and in the totals.
						Dive newdive = dive.Duplicate(diveno);
						newdive.Save();
						formMain.dives.Add(newdive);

						LoadDives();
						LoadStatistics();
					}
				}
			}
			else
			{
				formUnregisteredPopup frmPopup = new formUnregisteredPopup();
				frmPopup.ShowDialog(this);
			}

		}

		private void menuDuplicate_Click(object sender, System.EventArgs e)
		{
			buttonDuplicate_Click(sender, e);
		}

		private void menuItemPrint_Click(object sender, System.EventArgs e)
		{
			buttonPrint_Click(sender, e);
		}

		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			try 
			{
				// Unlike edit and clone, every selected dive is printed, one PrintDive call each.
				if (listDiveLog.SelectedItems.Count>0)
				{	
					Cursor.Current = Cursors.WaitCursor;
					Dive dive;
					Diver diver = formMain.DiverList.getIdDiver(formMain.DiverList.getCurrentDiver());
					
					// The current diver's DefaultPrintTemplate setting chooses between the default
					// layout and the template printer for the whole batch.
					if (diver.DiverSettings.DefaultPrintTemplate)
					{
						Printing.DefaultPrint printDive = new Printing.DefaultPrint();

						for(int i=0;i<listDiveLog.SelectedItems.Count;i++)
						{
							dive = (Dive)listDiveLog.SelectedItems[i].Tag;
							printDive.PrintDive(dive, diver);
						}
					}
					else
					{
						Printing.TemplatePrint printDive = new Printing.TemplatePrint();

						for(int i=0;i<listDiveLog.SelectedItems.Count;i++)
						{
							dive = (Dive)listDiveLog.SelectedItems[i].Tag;
							printDive.PrintDive(dive, diver);
						}
					}

					Cursor.Current = Cursors.Default;
				}
			}
			catch (Exception ex)
			{
				Log.LogEntry(ex.Message,"formDiveLogs","buttonPrint_Click");
				MessageBox.Show("The dive log entry could not be printed. Please check that the printer is installed, turned on and connected.", "Print Error");
			}

		}

		private void menuItemCloneDiveToDiver_Click(object sender, System.EventArgs e)
		{
			if (formMain.registration.isRegistered() || formMain.dives.Count<=10)
			{
				if (listDiveLog.SelectedIndices.Count>0)
				{			
					Dive dive = (Dive)listDiveLog.SelectedItems[0].Tag;

					int diveno = formMain.dives.getNextDiveNo();

					formDiveDuplicateDiver frmDup = new formDiveDuplicateDiver();
					DialogResult result = frmDup.ShowDialog(this);
					if (result == DialogResult.OK) 
					{
						// Uses the next dive number without asking. The copy is saved under the
						// chosen diver's ID but not added to formMain.dives, so this list and its
						// statistics stay as they are.
						Dive newdive = dive.Duplicate(diveno);
						newdive.DiverId = frmDup.diver.ID;
						newdive.Save();
					}
				}
			}
		}

		/// <summary>
		/// Refreshes the main form's statistics window before closing so it reflects any deletes
		/// made here.
		/// </summary>
		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			if (parent!=null)
			{
				parent.fStatistics.LoadStatistics();
			}

			Close();
		}

		private void listDiveLog_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter arrives as a carriage return in KeyPress and opens the selected dive as a
			// double-click does.
			if (e.KeyChar=='\r')
			{
				buttonUpdate_Click(sender, e);
			}
		}

		/// <summary>
		/// Clicking the sorted column flips its direction; clicking another column sorts it
		/// ascending. For example, clicking Date twice sorts by date ascending and then descending.
		/// </summary>
		private void listDiveLog_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			//Determine if clicked column is already the column that is being sorted.
			if ( e.Column == lvwColumnSorter.SortColumn )
			{
				//Reverse the current sort direction for this column.
				if (lvwColumnSorter.Order == SortOrder.Ascending)
				{
					lvwColumnSorter.Order = SortOrder.Descending;
				}
				else
				{
					lvwColumnSorter.Order = SortOrder.Ascending;
				}
			}
			else
			{
				//Set the column number that is to be sorted; default to ascending.
				lvwColumnSorter.SortColumn = e.Column;
				lvwColumnSorter.Order = SortOrder.Ascending;
			}

			//Save the current sort details
			sortColumn = e.Column;
			sortOrder = lvwColumnSorter.Order;

			//Perform the sort with these new sort options.
			listDiveLog.Sort();
		}
	}
}
