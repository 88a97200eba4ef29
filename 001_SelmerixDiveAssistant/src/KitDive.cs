using System;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// A link between a dive and a kit item used on it: a row of KitDive_tab (DiveId, KitId,
	/// LastUpdated). The link has no id of its own; its ID is the kit item's id, and it is only
	/// ever inserted (KitsDive.DeleteDiveKits makes the links new again before they are saved).
	/// </summary>
	public class KitDive : LoadableObject
	{
		private static readonly string[] columns = { "DiveId", "LastUpdated" };
		private int m_DiveId;
		private DateTime m_LastUpdated = DateTime.Now;

		public KitDive(int kitId, int diveId) : base(kitId)
		{
			m_DiveId = diveId;
		}

		protected override void doSave()
		{
			m_LastUpdated = DateTime.Now;
			Connection.SaveRecord(this, Connection.logConnection, "KitDive_tab", "KitId", ID, true, columns);
		}
	}
}
