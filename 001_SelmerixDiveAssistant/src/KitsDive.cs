namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// The kit items used on one dive: its links in KitDive_tab, limited by DiveId.
	/// </summary>
	public class KitsDive : LoadableObjectList
	{
		public KitsDive(int diveId)
		{
			this.TableName = "KitDive_tab";
			this.IdColumnName = "KitId";
			this.OrderByColumnName = "KitId";
			this.restricted = true;
			this.RestrictionColumnName = "DiveId";
			this.RestrictionValue = diveId;
			Construct(diveId);
		}

		protected override LoadableObject CreateNewObject(int anId)
		{
			return new KitDive(anId, ID);
		}

		public KitDive getKitDive(int i)
		{
			EnsureLoaded();
			return (KitDive)ListContents[i];
		}

		/// <summary>
		/// The link to kit item kitId, or null when the item was not used on the dive.
		/// </summary>
		public KitDive getKitIdKitDive(int kitId)
		{
			EnsureLoaded();
			foreach (KitDive kitDive in ListContents)
				if (kitDive.ID == kitId)
					return kitDive;
			return null;
		}

		/// <summary>
		/// Deletes the dive's stored links. The links in this list stay and become new, so that
		/// saving each of them inserts it again.
		/// </summary>
		public void DeleteDiveKits(int diveId)
		{
			EnsureLoaded();
			Connection.RunStatement("DELETE FROM KitDive_tab WHERE DiveId=?", diveId);
			foreach (KitDive kitDive in ListContents)
				kitDive.ProvideID(kitDive.ID, true);
		}
	}
}
