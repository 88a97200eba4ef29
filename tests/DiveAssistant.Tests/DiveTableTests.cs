/*
 * Drives the dive tables window through the main menu. Tables are imported from generated .tab
 * files, then listed, opened, sorted, deleted and imported again, while TablesScalar checks the
 * rows stored in DiveTables.db. Each test starts from a new data folder, so imported tables take
 * ids from 1 in order of import.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Selmerix.DiveAssistant;
using Xunit;

namespace DiveAssistant.Tests
{
	public class DiveTableTests
	{
		/// <summary>
		/// Writes a .tab file of two depth rows and two pressure group columns whose times are
		/// depth + column, and returns its path.
		/// </summary>
		private static string TabFile(string name, string unit)
		{
			// Each of the four entries gets the time depth + column. Row 1 (10 m) holds 11 and 12,
			// and row 2 (20 m) holds 21 and 22, under groups A and B.
			string entries = "";
			foreach (int row in new[] { 1, 2 })
				foreach (int column in new[] { 1, 2 })
					entries += "<entry><row>" + row + "</row><column>" + column + "</column><depth>" + (row * 10) + "</depth><pressure_group>" + (char)('A' + column - 1) +
						"</pressure_group><time>" + (row * 10 + column) + "</time></entry>";
			// Name and unit both go into the file name, so the metric and imperial files of one
			// table do not overwrite each other.
			string file = Path.Combine(formMain.DataDirectory, name + "-" + unit + ".tab");
			File.WriteAllText(file, "<divetable><header><name>" + name + "</name><unit>" + unit + "</unit><type>Repetitive</type><version>1.2</version></header><table>" +
				"<columns><column><pos>1</pos><value>A</value></column><column><pos>2</pos><value>B</value></column></columns>" +
				"<rows><row><pos>1</pos><value>10</value></row><row><pos>2</pos><value>20</value></row></rows>" +
				"<entries>" + entries + "</entries></table></divetable>");
			return file;
		}

		private static formDiveTables Open(formMain main)
		{
			Ui.Menu(main, "Dive &Tables");
			return Ui.Child<formDiveTables>(main);
		}

		private static void Import(formDiveTables form, string file)
		{
			// Ui.AnswerWithFile clicks Import and answers the Open dialog with file.
			Ui.AnswerWithFile(() => Ui.Click(form, "buttonImport"), "Open", file);
		}

		private static string[] Rows(ListView list)
		{
			// Each row becomes its sub-item texts joined by |, for example
			// Navy|metric|Repetitive|1.2.
			return list.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
		}

		private static object TablesScalar(string sql)
		{
			string log = formMain.DataDirectory;
			// The tables live in DiveTables.db rather than the log database, so that file is
			// attached as t for the query.
			return TestData.Scalar("ATTACH DATABASE '" + Path.Combine(log, "DiveTables.db") + "' AS t; " + sql);
		}

		[Fact]
		public void ImportedTablesAreStoredAndListed()
		{
			TestData.NewDataFolder();
			Ui.Run(main =>
			{
				formDiveTables form = Open(main);
				Import(form, TabFile("Navy", "metric"));
				// A table with the same name but another unit counts as a separate table.
				Import(form, TabFile("Navy", "imperial"));

				Assert.Equal(new[] { "Navy|metric|Repetitive|1.2", "Navy|imperial|Repetitive|1.2" }, Rows(Ui.Find<ListView>(form, "listDiveTables")));
				// Each table stores its 2 × 2 = 4 entries under its own id.
				Assert.Equal("1:4,2:4", TablesScalar("SELECT group_concat(n) FROM (SELECT tableId || ':' || COUNT(*) AS n FROM t.RD_tab GROUP BY tableId)"));
				// There are two tables, each with 2 columns and 2 rows, and the second got id 2.
				Assert.Equal("2,2,2,2", TablesScalar("SELECT (SELECT COUNT(*) FROM t.DiveTables_tab) || ',' || (SELECT COUNT(*) FROM t.RDColumn_tab WHERE tableId=2) || ',' || (SELECT COUNT(*) FROM t.RDRow_tab WHERE tableId=1) || ',' || (SELECT Max(tableId) FROM t.DiveTables_tab)"));
			});
		}

		[Fact]
		public void OpenShowsTheEntriesByRowAndColumn()
		{
			TestData.NewDataFolder();
			Ui.Run(main =>
			{
				formDiveTables form = Open(main);
				Import(form, TabFile("Navy", "metric"));
				Ui.Find<ListView>(form, "listDiveTables").Items[0].Selected = true;
				Ui.Click(form, "cmdOK");

				ListView table = Ui.Find<ListView>(Ui.Child<formDiveTableLookup>(main), "listTable");
				// The first header is blank over the depth column, and each row is a depth
				// followed by its times.
				Assert.Equal(new[] { "", "A", "B" }, table.Columns.Cast<ColumnHeader>().Select(c => c.Text));
				Assert.Equal(new[] { "10|11|12", "20|21|22" }, Rows(table));
			});
		}

		[Fact]
		public void DeleteAsksThenRemovesTheTableAndItsRows()
		{
			TestData.NewDataFolder();
			Ui.Run(main =>
			{
				formDiveTables form = Open(main);
				Import(form, TabFile("Navy", "metric"));
				Import(form, TabFile("Buehlmann", "metric"));
				ListView list = Ui.Find<ListView>(form, "listDiveTables");
				list.Items.Cast<ListViewItem>().Single(i => i.Text == "Navy").Selected = true;
				MenuItem delete = list.ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "Delete");

				// Answering No must leave both tables in place.
				List<Form> asked = Dialogs.Answer(delete.PerformClick, "No");
				Assert.Equal("Confirm Delete", asked[0].Text);
				Assert.Equal(2, list.Items.Count);

				Dialogs.Answer(delete.PerformClick, "Yes");
				Assert.Equal(new[] { "Buehlmann|metric|Repetitive|1.2" }, Rows(list));
				Assert.Equal(1, formMain.Tables.Count);
				// Only Buehlmann, id 2, remains, with its 2 columns, 2 rows and 4 entries.
				Assert.Equal("1,1,2,2,4", TablesScalar("SELECT (SELECT COUNT(*) FROM t.DiveTables_tab) || ',' || (SELECT COUNT(DISTINCT tableId) FROM t.RD_tab) || ',' || " +
					"(SELECT COUNT(*) FROM t.RDColumn_tab) || ',' || (SELECT COUNT(*) FROM t.RDRow_tab) || ',' || (SELECT COUNT(*) FROM t.RD_tab WHERE tableId=2)"));
			});
		}

		[Fact]
		public void SortedListOpensTheSelectedTableOnEnterAndDoubleClick()
		{
			TestData.NewDataFolder();
			Ui.Run(main =>
			{
				formDiveTables form = Open(main);
				Import(form, TabFile("Navy", "metric"));
				Import(form, TabFile("Buehlmann", "imperial"));
				ListView list = Ui.Find<ListView>(form, "listDiveTables");
				Ui.Raise(list, "OnColumnClick", new ColumnClickEventArgs(1));
				// The first click on the unit column sorts ascending, and the second click
				// reverses it.
				Assert.Equal(new[] { "imperial", "metric" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
				Ui.Raise(list, "OnColumnClick", new ColumnClickEventArgs(1));
				Assert.Equal(new[] { "metric", "imperial" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));

				list.Items[1].Selected = true;
				// After the reverse sort, item 1 is the imperial Buehlmann table, and Enter opens
				// it.
				Ui.Raise(list, "OnKeyPress", new KeyPressEventArgs('\r'));
				Assert.Equal(new[] { "Dive Table - Buehlmann (imperial)" }, main.MdiChildren.OfType<formDiveTableLookup>().Select(f => f.Text));

				list.Items[0].Selected = true;
				Ui.Raise(list, "OnDoubleClick", EventArgs.Empty);
				// Double-click opens item 0, which is Navy (metric).
				Assert.Equal("Dive Table - Navy (metric)", Ui.Child<formDiveTableLookup>(main).Text);
			});
		}

		[Fact]
		public void ATableAlreadyListedIsNotImportedAgain()
		{
			TestData.NewDataFolder();
			Ui.Run(main =>
			{
				formDiveTables form = Open(main);
				string file = TabFile("Navy", "metric");
				Import(form, file);
				// The second import of the same name and unit adds nothing.
				Import(form, file);

				Assert.Single(Ui.Find<ListView>(form, "listDiveTables").Items);
				Assert.Equal(1, formMain.Tables.Count);
				Assert.Equal("1,4", TablesScalar("SELECT (SELECT COUNT(*) FROM t.DiveTables_tab) || ',' || (SELECT COUNT(*) FROM t.RD_tab)"));
			});
		}
	}
}
