/*
 * Shows a dialog listing the dive tables in formMain.Tables, one row per table with name, unit,
 * type and version, where each row's Tag holds its DiveTable object. Opening a table with the OK
 * button, a double-click or Enter creates a lookup window for the selected row, under the same MDI
 * parent. Import reads a chosen file into a new DiveTable and, if no row has the same name and
 * unit, saves it, adds it to the collection and rebuilds the list. Delete removes the selected
 * table after confirmation and also rebuilds the list. A static flag, claimed through formUse and
 * cleared on Closed, records whether an instance is in use, and column clicks re-sort the list
 * through a ListViewColumnSorter.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Selmerix.DiveAssistant
{
    public class formDiveTables : System.Windows.Forms.Form {
        private System.Windows.Forms.ListView listDiveTables;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.ContextMenu contextMenuList;
        private System.Windows.Forms.MenuItem menuDelete;
        /// <summary>
        /// Set as the list's ListViewItemSorter; ColumnClick changes its column and order before
        /// calling Sort.
        /// </summary>
        private ListViewColumnSorter lvwColumnSorter;
        private System.Windows.Forms.MenuItem menuPopupImport;
        private System.Windows.Forms.Button buttonImport;
        private System.ComponentModel.Container components = null;

        public formDiveTables()
        {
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
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        
        /// <summary>
        /// Returns true and sets the flag when it is free, and returns false when it is already
        /// set. Only formDiveTables_Closed clears the flag, so it stays set until an instance
        /// closes.
        /// </summary>
        public static bool formUse()
        {
            if (isUsed)
            {
                return false;
            }
            else
            {
                isUsed = true;
                return true;
            }
        }
        #region Windows Form Designer generated code
		private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(formDiveTables));
            this.listDiveTables = new System.Windows.Forms.ListView();
            this.contextMenuList = new System.Windows.Forms.ContextMenu();
            this.menuPopupImport = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuDelete = new System.Windows.Forms.MenuItem();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.buttonImport = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listDiveTables
            // 
            this.listDiveTables.ContextMenu = this.contextMenuList;
            this.listDiveTables.Location = new System.Drawing.Point(8, 0);
            this.listDiveTables.Name = "listDiveTables";
            this.listDiveTables.Size = new System.Drawing.Size(416, 248);
            this.listDiveTables.TabIndex = 0;
            this.listDiveTables.View = System.Windows.Forms.View.Details;
            this.listDiveTables.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listDiveTables_KeyPress);
            this.listDiveTables.DoubleClick += new System.EventHandler(this.listDiveTables_DoubleClick);
            this.listDiveTables.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listDiveTables_ColumnClick);
            this.listDiveTables.SelectedIndexChanged += new System.EventHandler(this.listDiveTables_SelectedIndexChanged);
            // 
            // contextMenuList
            // 
            this.contextMenuList.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuPopupImport,
            this.menuItem5,
            this.menuDelete});
            this.contextMenuList.Popup += new System.EventHandler(this.contextMenuList_Popup);
            // 
            // menuPopupImport
            // 
            this.menuPopupImport.Index = 0;
            this.menuPopupImport.Text = "Import";
            this.menuPopupImport.Click += new System.EventHandler(this.menuPopupImport_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 1;
            this.menuItem5.Text = "-";
            // 
            // menuDelete
            // 
            this.menuDelete.Index = 2;
            this.menuDelete.Text = "Delete";
            this.menuDelete.Click += new System.EventHandler(this.menuDelete_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(352, 256);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "Close";
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(272, 256);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.TabIndex = 1;
            this.cmdOK.Text = "&Open Table";
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // buttonImport
            // 
            this.buttonImport.Location = new System.Drawing.Point(8, 256);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.TabIndex = 3;
            this.buttonImport.Text = "&Import";
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // lvwColumnSorter
            // 
            this.lvwColumnSorter = new ListViewColumnSorter();
            this.listDiveTables.ListViewItemSorter = this.lvwColumnSorter;
            // 
            // formDiveTables
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(432, 283);
            this.Controls.Add(this.buttonImport);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.listDiveTables);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formDiveTables";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Dive Tables";
            this.Load += new System.EventHandler(this.formDiveTables_Load);
            this.Closed += new System.EventHandler(this.formDiveTables_Closed);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Column order matters: LoadList adds subitems as unit, type, then version, and
        /// tableExists reads SubItems[1] as the unit.
        /// </summary>
        public void InitializeListView()
        {
            // Select the entire row when the user selects an item
            listDiveTables.FullRowSelect = true;

            // Add columns headers for the list view
            listDiveTables.Columns.Add("Table Name", 150, HorizontalAlignment.Left);
            listDiveTables.Columns.Add("Unit", 100, HorizontalAlignment.Left);
            listDiveTables.Columns.Add("Type", 100, HorizontalAlignment.Left);
            listDiveTables.Columns.Add("Version", 50, HorizontalAlignment.Left);
        }
        private void formDiveTables_Load(object sender, System.EventArgs e)
        {
            LoadList();
        }
        /// <summary>
        /// Rebuilds every row from scratch, so import and delete only need to call it after
        /// changing formMain.Tables.
        /// </summary>
        private void LoadList()
        {
            listDiveTables.Items.Clear();
            ListViewItem lvi;
            for (int i=0; i < formMain.Tables.Count; i++)
            {
                DiveTable diveTable = formMain.Tables.getTable(i);
                lvi = listDiveTables.Items.Add(diveTable.Name);
                // The Tag keeps the DiveTable so loadTable and menuDelete_Click can read the
                // object back from the row instead of matching on text.
                lvi.Tag = diveTable;
                lvi.SubItems.Add(diveTable.Unit);
                lvi.SubItems.Add(diveTable.Type);
                lvi.SubItems.Add(diveTable.Version);
            }
        }

        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            loadTable();
        }

        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void listDiveTables_DoubleClick(object sender, System.EventArgs e)
        {
            loadTable();
        }
        /// <summary>
        /// Does nothing when no row is selected, and otherwise uses only the first selected row.
        /// Each call creates a new lookup window, so opening the same table twice shows two
        /// windows.
        /// </summary>
        private void loadTable ()
        {
            if (listDiveTables.SelectedIndices.Count > 0)
            {
                DiveTable diveTable = (DiveTable)listDiveTables.SelectedItems[0].Tag;
                formDiveTableLookup formDiveTableLookup1 = new formDiveTableLookup(diveTable);
                // Sharing this dialog's MdiParent makes the lookup window a child of the same MDI
                // container.
                formDiveTableLookup1.MdiParent = this.MdiParent;
                formDiveTableLookup1.Show();
            }
        }

        private void formDiveTables_Closed(object sender, System.EventArgs e)
        {
            isUsed = false;
        }

        private void ImportDiveTable ()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = formMain.DataDirectory;
            ofd.Filter = "dive table files (*.tab)|*.tab|All files (*.*)|*.*";
            // FilterIndex is 1-based, so 2 preselects the "All files" entry.
            ofd.FilterIndex = 2;
            ofd.RestoreDirectory = true;
            
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                DiveTable diveTable = new DiveTable(-1);
                diveTable.ProvideNewID(DiveTables.getNextId());
                diveTable.Import(ofd.FileName);
                // The duplicate check runs after Import has filled in Name and Unit. A table that
                // matches an existing row on both is dropped without saving or any message.
                if (!tableExists(diveTable.Name, diveTable.Unit))
                {
                    diveTable.Save();
                    formMain.Tables.Add(diveTable);
                    LoadList();
                }
            }
        }

        // Check if a table exists in the listviewer, 
        private bool tableExists (String name, String unit)
        {
            // Rows are compared with case-sensitive CompareTo on both name and unit. For example,
            // name "A" with unit "m" does not match a row "A" with unit "ft". The loop scans every
            // row even after a match.
            int count;
            ListViewItem lvi;
            bool returnVal = false;
            
            count = listDiveTables.Items.Count;
            
            for (int i = 0; i < count; i++)
            {
                lvi = listDiveTables.Items[i];
                if (name.CompareTo(lvi.Text) == 0 && unit.CompareTo(lvi.SubItems[1].Text) == 0)
                {
                    returnVal = true;
                }
            }
            
            return returnVal;
        }
        private void menuExit_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void menuPopupImport_Click(object sender, System.EventArgs e)
        {
            ImportDiveTable();
        }

        private void menuDelete_Click(object sender, System.EventArgs e)
        {
            int index;
            DialogResult dr;
            DiveTable diveTable;
            
            dr = MessageBox.Show("Do you want to delete the dive table?", "Confirm Delete",MessageBoxButtons.YesNo,MessageBoxIcon.None,MessageBoxDefaultButton.Button1); 
            
            if (dr == DialogResult.Yes)
            {
                if (listDiveTables.SelectedIndices.Count > 0)
                {
                    // Only the first selected row is deleted, even when several rows are selected.
                    index = listDiveTables.SelectedIndices[0];
                    diveTable = (DiveTable)listDiveTables.Items[index].Tag;
                    formMain.Tables.DeleteTable(diveTable.ID);
                    LoadList();
                }
            }
        }

        private void contextMenuList_Popup(object sender, System.EventArgs e)
        {

        }

        private void listDiveTables_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        private void buttonImport_Click(object sender, System.EventArgs e)
        {
            ImportDiveTable();
        }
        /// <summary>
        /// Static, so this flag is shared by every instance of the form.
        /// </summary>
        private static bool isUsed = false;

        private void listDiveTables_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Enter opens the selected table the same way a double-click does.
            if (e.KeyChar == '\r')
            {
                loadTable();
            }
        }

        private void listDiveTables_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Example: the first click on column 2 sets SortColumn to 2 in ascending order, a
            // second click flips it to descending, and a click on another column resets it to
            // ascending.
            if (e.Column == lvwColumnSorter.SortColumn)
            {
                // Reverse the current sort direction for this column.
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
                // Set the column number that is to be sorted; default to ascending.
                lvwColumnSorter.SortColumn = e.Column;
                lvwColumnSorter.Order = SortOrder.Ascending;
            }

            // Perform the sort with these new sort options.
            this.listDiveTables.Sort();
        }

    }
}
