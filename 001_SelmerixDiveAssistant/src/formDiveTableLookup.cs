/*
 * The grid is built once, on Load, from three queries on Connection.tableConnection, each filtered
 * by the dive table's ID. Columns come first, then rows with empty cells, then each RD_tab entry
 * is placed by looking up its row and column positions. Any error stops the filling, is logged,
 * and leaves what was already shown.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// Shows one dive table as stored by an import: a row per RDRow_tab row, a column per
	/// RDColumn_tab column, in file order, and in each cell the time of the RD_tab entry at that
	/// row and column position, after its pressure group where that is not the column's heading
	/// (as in the surface interval entries).
	/// </summary>
	public class formDiveTableLookup : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView listTable;
		/// <summary>
		/// Supplies the ID for every query and the Name and Unit for the title.
		/// </summary>
		private DiveTable diveTable;

		public formDiveTableLookup(DiveTable aDiveTable)
		{
			InitializeComponent();
			diveTable = aDiveTable;
		}

		private void InitializeComponent()
		{
			this.listTable = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// listTable
			// 
			this.listTable.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listTable.FullRowSelect = true;
			this.listTable.GridLines = true;
			this.listTable.Name = "listTable";
			this.listTable.View = System.Windows.Forms.View.Details;
			// 
			// formDiveTableLookup
			// 
			this.ClientSize = new System.Drawing.Size(520, 300);
			this.Controls.Add(this.listTable);
			this.Name = "formDiveTableLookup";
			this.Text = "Dive Table";
			this.Load += new System.EventHandler(this.formDiveTableLookup_Load);
			this.ResumeLayout(false);
		}

		private void formDiveTableLookup_Load(object sender, System.EventArgs e)
		{
			this.Text = "Dive Table - " + diveTable.Name + " (" + diveTable.Unit + ")";
			LoadTable();
		}

		private void LoadTable()
		{
			// These hold the pos values as strings in read order. Index i in columnPos maps to
			// ListView column i+1, and an index in rowPos is the item index.
			ArrayList columnPos = new ArrayList();
			ArrayList rowPos = new ArrayList();
			listTable.Items.Clear();
			listTable.Columns.Clear();
			// The first, blank-headed column holds the row labels, which is why cell indexes below
			// add 1.
			listTable.Columns.Add("", 60, HorizontalAlignment.Left);

			OleDbConnection conn = new OleDbConnection(Connection.tableConnection);
			try
			{
				conn.Open();
				OleDbDataReader reader = Select(conn, "SELECT pos, [value] FROM RDColumn_tab WHERE tableId=?");
				while (reader.Read())
				{
					columnPos.Add(Connection.getString(reader, 0));
					listTable.Columns.Add(Connection.getString(reader, 1), 50, HorizontalAlignment.Center);
				}
				reader.Close();

				reader = Select(conn, "SELECT pos, [value] FROM RDRow_tab WHERE tableId=?");
				while (reader.Read())
				{
					rowPos.Add(Connection.getString(reader, 0));
					ListViewItem lvi = listTable.Items.Add(Connection.getString(reader, 1));
					// One empty subitem is created per column so that cells can later be written
					// by index without going out of range.
					for (int i = 0; i < columnPos.Count; i++)
						lvi.SubItems.Add("");
				}
				reader.Close();

				reader = Select(conn, "SELECT [row], [column], pressure_group, [time] FROM RD_tab WHERE tableId=?");
				while (reader.Read())
				{
					// The integer positions are turned back into strings to match the strings
					// stored from RDRow_tab and RDColumn_tab. An entry whose row or column is not
					// found gives -1 and is skipped.
					int row = rowPos.IndexOf(Connection.getInt(reader, 0).ToString());
					int column = columnPos.IndexOf(Connection.getInt(reader, 1).ToString());
					if (row >= 0 && column >= 0)
					{
						string group = Connection.getString(reader, 2);
						// For example, group "B" under column heading "B" with time "45" shows
						// "45", while group "C" shows "C 45". Trim removes the leading space left
						// by an empty group.
						if (group == listTable.Columns[column + 1].Text)
							group = "";
						listTable.Items[row].SubItems[column + 1].Text = (group + " " + Connection.getString(reader, 3)).Trim();
					}
				}
				reader.Close();
			}
			catch (Exception ex)
			{
				// Failures are only logged. The user sees a partly filled or empty grid.
				Log.LogEntry(ex.Message, "formDiveTableLookup", "LoadTable");
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// OleDb binds the ? placeholder by position, so the parameter name is not used. Each
		/// statement passed in has exactly one placeholder.
		/// </summary>
		private OleDbDataReader Select(OleDbConnection conn, string statement)
		{
			OleDbCommand cmd = new OleDbCommand(statement, conn);
			cmd.Parameters.AddWithValue("@tableId", diveTable.ID);
			return cmd.ExecuteReader();
		}
	}
}
