using System;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// One item of a diver's kit: a row of DiveKit_tab (Id, DiverId, Type, Model, Brand,
	/// LastUpdated). Kit items come from the handheld exchange.
	/// </summary>
	public class DiveKit : LoadableObject
	{
		private static readonly string[] columns = { "DiverId", "Type", "Model", "Brand", "LastUpdated" };
		private int m_DiverId;
		private string m_Type = "";
		private string m_Model = "";
		private string m_Brand = "";
		private DateTime m_LastUpdated = DateTime.Now;

		public DiveKit(int id, int diverId) : base(id)
		{
			m_DiverId = diverId;
		}

		public string Type
		{
			get { EnsureLoaded(); return m_Type; }
		}

		public string Model
		{
			get { EnsureLoaded(); return m_Model; }
		}

		public string Brand
		{
			get { EnsureLoaded(); return m_Brand; }
		}

		protected override void doLoad()
		{
			Connection.LoadRecord(this, Connection.logConnection, "DiveKit_tab", "Id", ID, columns);
		}
	}
}
