/*
 * Reads a repetitive dive table from XML into three in-memory lists (column headings, row headings
 * and entries) and writes them to the table database under a table id the caller gives.
 * importRepetitiveDiveTable fills the lists and saveTable inserts every held item; nothing reaches
 * the database until saveTable runs. Each save step opens and closes its own connection. Cleanup
 * empties and drops the lists.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.Xml;

namespace Selmerix.DiveAssistant {
public class RepetitiveDiveTable {
	private ArrayList RepetitiveDiveList;
	private ArrayList RepetitiveDiveRowList;
	private ArrayList RepetitiveDiveColumnList;

	public RepetitiveDiveTable() {
		RepetitiveDiveList = new ArrayList();
		RepetitiveDiveRowList = new ArrayList();
		RepetitiveDiveColumnList = new ArrayList();

	}

	/// <summary>
	/// Reads the columns, rows and entries children in that order. The lists are appended to and
	/// never cleared here, so importing twice keeps both sets and a later saveTable inserts both.
	/// </summary>
	public void importRepetitiveDiveTable(XmlNode xmlTableNode) {
		importColumns(xmlTableNode);
		importRows(xmlTableNode);
		importItems(xmlTableNode);
	}

	/// <summary>
	/// A missing columns element leaves xnRDCols null, and the SelectNodes call on it throws.
	/// Importing then stops with nothing added from this element.
	/// </summary>
	private void importColumns(XmlNode xmlTableNode) {
		RepetitiveDiveColumn column;
		
		//retrieve the table xml node
		XmlNode xnRDCols = xmlTableNode.SelectSingleNode("columns");

		//generate the node list
		XmlNodeList nodeList = xnRDCols.SelectNodes("column");
		
		XmlNode xnInfo;

		//iterate through the node list
		foreach (XmlNode xn in nodeList) {

			column = new RepetitiveDiveColumn();
			
			// Every column element needs pos and value children; a missing one returns null and
			// reading its InnerText throws, keeping only the columns already added.
			xnInfo = xn.SelectSingleNode("pos");
			column.Pos = xnInfo.InnerText;

			//extract the value field
			xnInfo = xn.SelectSingleNode("value");
			column.Value = xnInfo.InnerText;
			
			//add the column to the list
			RepetitiveDiveColumnList.Add(column);
			
		}
	}

	private void importRows(XmlNode xmlTableNode) {
		RepetitiveDiveRow row;
		
		//retrieve the table xml node
		XmlNode xnRDRows = xmlTableNode.SelectSingleNode("rows");

		//generate the node list
		XmlNodeList nodeList = xnRDRows.SelectNodes("row");
		
		XmlNode xnInfo;

		//iterate through the node list
		foreach (XmlNode xn in nodeList) {

			row = new RepetitiveDiveRow();
			
			xnInfo = xn.SelectSingleNode("pos");
			row.Pos = xnInfo.InnerText;

			//extract the value field
			xnInfo = xn.SelectSingleNode("value");
			row.Value = xnInfo.InnerText;
			
			//add the row to the list
			RepetitiveDiveRowList.Add(row);
			
		}
	}

	private void importItems(XmlNode xmlTableNode) {
		RepetitiveDiveItem rd;
		
		//retrieve the table xml node
		XmlNode xnRD = xmlTableNode.SelectSingleNode("entries");

		//generate the node list
		XmlNodeList nodeList = xnRD.SelectNodes("entry");
		
		XmlNode xnInfo;

		//iterate through the node list
		foreach (XmlNode xn in nodeList) {

			rd = new RepetitiveDiveItem();
			
			xnInfo = xn.SelectSingleNode("row");
			// Row and column are parsed as integers, so non-numeric text throws FormatException;
			// depth, pressure group and time stay as text.
			rd.Row = Int32.Parse(xnInfo.InnerText);

			xnInfo = xn.SelectSingleNode("column");
			rd.Column = Int32.Parse(xnInfo.InnerText);

			xnInfo = xn.SelectSingleNode("depth");
			rd.Depth = xnInfo.InnerText;

			xnInfo = xn.SelectSingleNode("pressure_group");
			rd.PressureGroup = xnInfo.InnerText;

			xnInfo = xn.SelectSingleNode("time");
			rd.Time = xnInfo.InnerText;
		
			
			//add the entry to the list
			RepetitiveDiveList.Add(rd);
			
		}
	}

	/// <summary>
	/// Runs the three inserts in this order. A failure in one step is logged and not rethrown, so
	/// the later steps still run and earlier inserts are not undone by this code.
	/// </summary>
	public void saveTable(int tableId) {
		SaveColumns(tableId);
		SaveRows(tableId);
		SaveItems(tableId);
	}

	private void SaveColumns(int tableId) {
		//create a new connection to the database
		OleDbConnection conn = new OleDbConnection(Connection.tableConnection);
		
		try {
			//open the connection
			conn.Open();
			
			//create the sql command
			OleDbCommand cmd = new OleDbCommand();
			cmd.Connection = conn;

			String xqstr;
			
			foreach (RepetitiveDiveColumn column in RepetitiveDiveColumnList) {
				// The insert names no columns, so the values must follow the column order of
				// RDColumn_tab. OleDb binds the ? markers by position, so the @ names play no part
				// in matching.
				xqstr = "INSERT INTO RDColumn_tab VALUES(?, ?, ?)";
				cmd.CommandText = xqstr;
				// The one command is reused for every column, so its parameters are cleared before
				// the next three are added.
				cmd.Parameters.Clear();
				cmd.Parameters.AddWithValue("@tableId", tableId);
				// A null Pos or Value is sent as DBNull.Value and stored as a database null.
				cmd.Parameters.AddWithValue("@pos", (object)column.Pos ?? DBNull.Value);
				cmd.Parameters.AddWithValue("@value", (object)column.Value ?? DBNull.Value);
				cmd.ExecuteNonQuery();
			}

		} catch (Exception e) {
			// The error is logged and printed, then swallowed; the finally block still closes the
			// connection.
			Log.LogEntry("Exception:"+ e.Message, "RepetitiveDiveTable", "SaveColumns");
			Console.WriteLine("Error: {0}", e.ToString());
		} finally {
			conn.Close();
		}
	}

	private void SaveRows(int tableId) {
		//create a new connection to the database
		OleDbConnection conn = new OleDbConnection(Connection.tableConnection);
		
		try {
			//open the connection
			conn.Open();
			
			//create the sql command
			OleDbCommand cmd = new OleDbCommand();
			cmd.Connection = conn;

			String xqstr;
			
			foreach (RepetitiveDiveRow row in RepetitiveDiveRowList) {
				xqstr = "INSERT INTO RDRow_tab VALUES(?, ?, ?)";
				cmd.CommandText = xqstr;
				cmd.Parameters.Clear();
				cmd.Parameters.AddWithValue("@tableId", tableId);
				cmd.Parameters.AddWithValue("@pos", (object)row.Pos ?? DBNull.Value);
				cmd.Parameters.AddWithValue("@value", (object)row.Value ?? DBNull.Value);
				cmd.ExecuteNonQuery();
			}

		} catch (Exception e) {
			Log.LogEntry("Exception:"+ e.Message, "RepetitiveDiveTable", "SaveRows");
			Console.WriteLine("Error: {0}", e.ToString());
		} finally {
			conn.Close();
		}
	}

	private void SaveItems(int tableId) {
		//create a new connection to the database
		OleDbConnection conn = new OleDbConnection(Connection.tableConnection);
		
		try {
			//open the connection
			conn.Open();
			
			//create the sql command
			OleDbCommand cmd = new OleDbCommand();
			cmd.Connection = conn;

			String xqstr;
			
			foreach (RepetitiveDiveItem rd in RepetitiveDiveList) {
				// Six values in table order: table id, row, column, depth, pressure group and
				// time.
				xqstr = "INSERT INTO RD_tab VALUES(?, ?, ?, ?, ?, ?)";
				cmd.CommandText = xqstr;
				cmd.Parameters.Clear();
				cmd.Parameters.AddWithValue("@tableId", tableId);
				cmd.Parameters.AddWithValue("@row", rd.Row);
				cmd.Parameters.AddWithValue("@column", rd.Column);
				cmd.Parameters.AddWithValue("@depth", (object)rd.Depth ?? DBNull.Value);
				cmd.Parameters.AddWithValue("@pressureGroup", (object)rd.PressureGroup ?? DBNull.Value);
				cmd.Parameters.AddWithValue("@time", (object)rd.Time ?? DBNull.Value);
				cmd.ExecuteNonQuery();
			}

		} catch (Exception e) {
			Log.LogEntry("Exception:"+ e.Message, "RepetitiveDiveTable", "SaveItems");
			Console.WriteLine("Error: {0}", e.ToString());
		} finally {
			conn.Close();
		}
	}

	/// <summary>
	/// After this the lists are null, so a later import or save on this object throws
	/// NullReferenceException.
	/// </summary>
	public void Cleanup() {
		
		RepetitiveDiveList.Clear();
		RepetitiveDiveList = null;

		RepetitiveDiveRowList.Clear();
		RepetitiveDiveRowList = null;

		RepetitiveDiveColumnList.Clear();
		RepetitiveDiveColumnList = null;
	}
}
}
