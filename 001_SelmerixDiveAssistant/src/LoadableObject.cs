/*
 * Base class for records identified by an integer ID, with Load and Save calls that defer to the
 * overridable doLoad and doSave hooks. A negative ID marks a new object: Load skips doLoad for it,
 * while Save calls doSave for it even when not dirty, then clears both flags.
 */
namespace Selmerix.DiveAssistant
{
	public class LoadableObject
	{
		private bool m_Loaded;
		private bool m_isNewObject;
		public int ID;
		protected bool isDirty;

		protected bool isNewObject
		{
			get {return m_isNewObject;}
			set {m_isNewObject = value;}
		}

		protected virtual void doSave()
		{
		}

		protected virtual void CompleteConstruction()
		{
		}
		protected virtual void Construct(int anID)
		{
			m_Loaded = false;
			ID = anID;
			m_isNewObject = ID < 0; // easy to test this way as doLoad depends on sql db
			// now complete the construction
			CompleteConstruction();
		}
		protected virtual void IdChanged()
		{
		}
		public void ProvideID(int newID, bool newIsNewObject)
		{
			m_isNewObject = newIsNewObject;
			ID = newID;
			IdChanged();
		}
		public void ProvideNewID(int newID)
		{
			// Only a new object takes a different ID, and ProvideID keeps it marked new and calls
			// IdChanged.
			if (isNewObject && ID != newID)
				ProvideID(newID,true);
		}

		public void Save()
		{
			if (isDirty || isNewObject)
			{
				doSave();
				isDirty = false;
				m_isNewObject = false;
			}
		}
		public LoadableObject()
		{
			Construct(-1);
		}
		public LoadableObject(int anID)
		{
			Construct(anID);
		}
		protected virtual void doLoad()
		{
		}
		public void Load()
		{
			if (!isNewObject)
			{
				doLoad();
				isDirty = false;
			}
		}	
		public void EnsureLoaded()
		{
			// m_Loaded is set even when Load skipped doLoad for a new object.
			if (!Loaded)
			{
				Load();
				m_Loaded = true;
			}
		}
		public bool Loaded
		{
			get {return m_Loaded;}
		}

	}
}
