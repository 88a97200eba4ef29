/*
 * Keeps one GPS point of a dive as a row of GPS_tab in the log database. Its properties load the
 * row on first use, and its setters mark the point dirty. doLoad and doSave pass the columns list
 * to Connection, which reads or writes the row keyed by Id.
 */
using System;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// One GPS point of a dive: a row of GPS_tab (Id, DiveId, Latitude, Longitude, Comment,
	/// LastUpdated), the coordinates in decimal degrees as text.
	/// </summary>
	public class GPSCoordinate : LoadableObject
	{
		/// <summary>
		/// Id is passed separately as the key column, so it is not in this list.
		/// </summary>
		private static readonly string[] columns = { "DiveId", "Latitude", "Longitude", "Comment", "LastUpdated" };
		private int m_DiveId;
		private string m_Latitude = "";
		private string m_Longitude = "";
		private string m_Comment = "";
		private DateTime m_LastUpdated = DateTime.Now;

		public GPSCoordinate(int id, int diveId) : base(id)
		{
			m_DiveId = diveId;
		}

		public string Latitude
		{
			get { EnsureLoaded(); return m_Latitude; }
			// The row is loaded before the value changes, and isDirty marks the point for saving.
			set { EnsureLoaded(); m_Latitude = value; isDirty = true; }
		}

		public string Longitude
		{
			get { EnsureLoaded(); return m_Longitude; }
			set { EnsureLoaded(); m_Longitude = value; isDirty = true; }
		}

		public string Comment
		{
			get { EnsureLoaded(); return m_Comment; }
			set { EnsureLoaded(); m_Comment = value; isDirty = true; }
		}

		protected override void doLoad()
		{
			Connection.LoadRecord(this, Connection.logConnection, "GPS_tab", "Id", ID, columns);
		}

		protected override void doSave()
		{
			// LastUpdated is stamped on every save, so it holds the time the row was last written.
			m_LastUpdated = DateTime.Now;
			Connection.SaveRecord(this, Connection.logConnection, "GPS_tab", "Id", ID, isNewObject, columns);
		}
	}
}
