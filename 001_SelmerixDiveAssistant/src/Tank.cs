using System;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// One gas cylinder of a dive: a row of GasMixes_tab (Cylinder, DiveId, TankSize, PressureStart,
	/// PressureEnd, O2, N2, He, LastUpdated), the table SyncGasMixes exchanges with the handheld.
	/// The values are kept as the text typed.
	/// </summary>
	public class Tank : LoadableObject
	{
		private static readonly string[] columns = { "DiveId", "TankSize", "PressureStart", "PressureEnd", "O2", "N2", "He", "LastUpdated" };
		private int m_DiveId;
		private string m_TankSize = "";
		private string m_PressureStart = "";
		private string m_PressureEnd = "";
		private string m_O2 = "";
		private string m_N2 = "";
		private string m_He = "";
		private DateTime m_LastUpdated = DateTime.Now;

		public Tank(int id, int diveId) : base(id)
		{
			m_DiveId = diveId;
		}

		/// <summary>
		/// The cylinder's size, stored in the TankSize column.
		/// </summary>
		public string Size
		{
			get { EnsureLoaded(); return m_TankSize; }
			set { EnsureLoaded(); m_TankSize = value; isDirty = true; }
		}

		public string PressureStart
		{
			get { EnsureLoaded(); return m_PressureStart; }
			set { EnsureLoaded(); m_PressureStart = value; isDirty = true; }
		}

		public string PressureEnd
		{
			get { EnsureLoaded(); return m_PressureEnd; }
			set { EnsureLoaded(); m_PressureEnd = value; isDirty = true; }
		}

		public string O2
		{
			get { EnsureLoaded(); return m_O2; }
			set { EnsureLoaded(); m_O2 = value; isDirty = true; }
		}

		public string N2
		{
			get { EnsureLoaded(); return m_N2; }
			set { EnsureLoaded(); m_N2 = value; isDirty = true; }
		}

		public string He
		{
			get { EnsureLoaded(); return m_He; }
			set { EnsureLoaded(); m_He = value; isDirty = true; }
		}

		protected override void doLoad()
		{
			Connection.LoadRecord(this, Connection.logConnection, "GasMixes_tab", "Cylinder", ID, columns);
		}

		protected override void doSave()
		{
			m_LastUpdated = DateTime.Now;
			Connection.SaveRecord(this, Connection.logConnection, "GasMixes_tab", "Cylinder", ID, isNewObject, columns);
		}
	}
}
