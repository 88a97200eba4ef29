/*
 * Maps one deco stop to a row of DecoStops_tab, loading its fields on first access and saving
 * them, with a fresh LastUpdated, through Connection's reflection-based record helpers.
 */
namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// One deco stop of a dive: a row of DecoStops_tab (Id, DiveId, Depth, Time).
	/// </summary>
	public class DecoStop : LoadableObject
	{
		/// <summary>
		/// Each name must match an m_ field here, because Connection reads and writes
		/// m_&lt;column&gt; by reflection; Id stays out as the key.
		/// </summary>
		private static readonly string[] columns = { "DiveId", "Depth", "Time", "LastUpdated" };
		private int m_DiveId;
		private float m_Depth;
		private int m_Time;
		private System.DateTime m_LastUpdated = System.DateTime.Now;

		public DecoStop(int id, int diveId) : base(id)
		{
			m_DiveId = diveId;
		}

		public int DiveId
		{
			get { EnsureLoaded(); return m_DiveId; }
			set { EnsureLoaded(); m_DiveId = value; isDirty = true; }
		}

		public float Depth
		{
			get { EnsureLoaded(); return m_Depth; }
			set { EnsureLoaded(); m_Depth = value; isDirty = true; }
		}

		public int Time
		{
			get { EnsureLoaded(); return m_Time; }
			set { EnsureLoaded(); m_Time = value; isDirty = true; }
		}

		protected override void doLoad()
		{
			Connection.LoadRecord(this, Connection.logConnection, "DecoStops_tab", "Id", ID, columns);
		}

		protected override void doSave()
		{
			// Stamped before the write so the stored row carries the save time; isNewObject picks
			// INSERT over UPDATE.
			m_LastUpdated = System.DateTime.Now;
			Connection.SaveRecord(this, Connection.logConnection, "DecoStops_tab", "Id", ID, isNewObject, columns);
		}
	}
}
