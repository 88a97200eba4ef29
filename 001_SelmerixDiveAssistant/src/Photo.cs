using System;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// One photo of a dive: a row of Photos_tab (Id, DiveId, Description, Path, LastUpdated). Path
	/// names the image file; the image itself is not copied.
	/// </summary>
	public class Photo : LoadableObject
	{
		private static readonly string[] columns = { "DiveId", "Description", "Path", "LastUpdated" };
		private int m_DiveId;
		private string m_Description = "";
		private string m_Path = "";
		private DateTime m_LastUpdated = DateTime.Now;

		public Photo(int id, int diveId) : base(id)
		{
			m_DiveId = diveId;
		}

		public string Description
		{
			get { EnsureLoaded(); return m_Description; }
			set { EnsureLoaded(); m_Description = value; isDirty = true; }
		}

		public string Path
		{
			get { EnsureLoaded(); return m_Path; }
			set { EnsureLoaded(); m_Path = value; isDirty = true; }
		}

		protected override void doLoad()
		{
			Connection.LoadRecord(this, Connection.logConnection, "Photos_tab", "Id", ID, columns);
		}

		protected override void doSave()
		{
			m_LastUpdated = DateTime.Now;
			Connection.SaveRecord(this, Connection.logConnection, "Photos_tab", "Id", ID, isNewObject, columns);
		}
	}
}
