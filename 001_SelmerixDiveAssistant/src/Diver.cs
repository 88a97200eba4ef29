using System;
using System.Data.OleDb;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// The diver's print settings, stored in the diver's row of Divers_tab.
	/// </summary>
	public class DiverSettings
	{
		private bool m_DefaultPrintTemplate;
		private string m_SelectedPrintTemplate = "";

		public bool DefaultPrintTemplate
		{
			get { return m_DefaultPrintTemplate; }
			set { m_DefaultPrintTemplate = value; }
		}

		/// <summary>
		/// A file name in the templates folder, as TemplatePrint.LoadTemplates lists them.
		/// </summary>
		public string SelectedPrintTemplate
		{
			get { return m_SelectedPrintTemplate; }
			set { m_SelectedPrintTemplate = value; }
		}
	}

	/// <summary>
	/// One diver and the settings that the log's forms read: a row of Divers_tab.
	/// </summary>
	public class Diver : LoadableObject
	{
		public static readonly string[] Columns = { "FirstName", "LastName", "Unit", "DefaultTable", "Gas", "Deco", "SupportLock", "AutoCalc", "Selected", "LastUpdated" };
		private static readonly string[] settingColumns = { "DefaultPrintTemplate", "SelectedPrintTemplate" };

		private string m_FirstName = "";
		private string m_LastName = "";
		private string m_Unit = "metric";
		private string m_DefaultTable = "";
		private bool m_Gas;
		private bool m_Deco;
		private bool m_SupportLock;
		private bool m_AutoCalc;
		private bool m_Selected;
		private DateTime m_LastUpdated = DateTime.Now;
		private DiverSettings m_DiverSettings = new DiverSettings();

		public Diver(int id) : base(id)
		{
		}

		public string FirstName { get { EnsureLoaded(); return m_FirstName; } set { EnsureLoaded(); m_FirstName = value; isDirty = true; } }
		public string LastName { get { EnsureLoaded(); return m_LastName; } set { EnsureLoaded(); m_LastName = value; isDirty = true; } }
		/// <summary>"metric" or "imperial".</summary>
		public string Unit { get { EnsureLoaded(); return m_Unit; } set { EnsureLoaded(); m_Unit = value; isDirty = true; } }
		/// <summary>The Name of the dive table (DiveTables_tab) the calculations use.</summary>
		public string DefaultTable { get { EnsureLoaded(); return m_DefaultTable; } set { EnsureLoaded(); m_DefaultTable = value; isDirty = true; } }
		public bool Gas { get { EnsureLoaded(); return m_Gas; } set { EnsureLoaded(); m_Gas = value; isDirty = true; } }
		public bool Deco { get { EnsureLoaded(); return m_Deco; } set { EnsureLoaded(); m_Deco = value; isDirty = true; } }
		public bool SupportLock { get { EnsureLoaded(); return m_SupportLock; } set { EnsureLoaded(); m_SupportLock = value; isDirty = true; } }
		public bool AutoCalc { get { EnsureLoaded(); return m_AutoCalc; } set { EnsureLoaded(); m_AutoCalc = value; isDirty = true; } }
		/// <summary>True for the diver whose log is shown.</summary>
		public bool Selected { get { EnsureLoaded(); return m_Selected; } set { EnsureLoaded(); m_Selected = value; isDirty = true; } }
		public DateTime LastUpdated { get { EnsureLoaded(); return m_LastUpdated; } set { EnsureLoaded(); m_LastUpdated = value; isDirty = true; } }

		public DiverSettings DiverSettings
		{
			get { EnsureLoaded(); return m_DiverSettings; }
		}

		public override string ToString()
		{
			return FirstName + " " + LastName;
		}

		protected override void doLoad()
		{
			Connection.LoadRecord(this, Connection.logConnection, "Divers_tab", "Id", ID, Columns);
			Connection.LoadRecord(m_DiverSettings, Connection.logConnection, "Divers_tab", "Id", ID, settingColumns);
		}

		protected override void doSave()
		{
			Connection.SaveRecord(this, Connection.logConnection, "Divers_tab", "Id", ID, isNewObject, Columns);
			Connection.SaveRecord(m_DiverSettings, Connection.logConnection, "Divers_tab", "Id", ID, false, settingColumns);
		}
	}

	/// <summary>
	/// All divers (Divers_tab) and which of them is the current one.
	/// </summary>
	public class Divers : LoadableObjectList
	{
		public Divers()
		{
			this.TableName = "Divers_tab";
			this.IdColumnName = "Id";
			this.OrderByColumnName = "Id";
			Construct(0);
		}

		protected override LoadableObject CreateNewObject(int anId)
		{
			return new Diver(anId);
		}

		public Diver getDiver(int i)
		{
			EnsureLoaded();
			return (Diver)ListContents[i];
		}

		public Diver getIdDiver(int id)
		{
			for (int i = 0; i < Count; i++)
			{
				if (getDiver(i).ID == id)
					return getDiver(i);
			}
			return null;
		}

		/// <summary>
		/// The id of the selected diver, else of the first one; -1 with no divers.
		/// </summary>
		public int getCurrentDiver()
		{
			for (int i = 0; i < Count; i++)
			{
				if (getDiver(i).Selected)
					return getDiver(i).ID;
			}
			return Count > 0 ? getDiver(0).ID : -1;
		}
	}
}
