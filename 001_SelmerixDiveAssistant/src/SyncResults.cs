using System;
using System.Collections;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// One pairing of a handheld record id with the desktop record id it stands for: a row of a
	/// Synchronize&lt;X&gt;_tab table.
	/// </summary>
	public class SynchronizeMap
	{
		private int m_PocketPC;
		private int m_Desktop;

		public SynchronizeMap(int ppcId, int desktopId)
		{
			m_PocketPC = ppcId;
			m_Desktop = desktopId;
		}

		public int PocketPC
		{
			get { return m_PocketPC; }
		}

		public int Desktop
		{
			get { return m_Desktop; }
		}
	}

	/// <summary>
	/// What happened to one record in an exchange. Direction is "Download" (handheld to desktop)
	/// or "Upload" (desktop to handheld, and deletes).
	/// </summary>
	public class SyncResult
	{
		public bool Success;
		public int ID;
		public string Description;
		public string Type;
		public string Action;
		public string Direction;
	}

	/// <summary>
	/// The counts of one record type in an exchange.
	/// </summary>
	public class SyncResultSummary
	{
		public string Type;
		public int UploadSuccess;
		public int DownloadSuccess;
		public int UploadFail;
		public int DownloadFail;
	}

	/// <summary>
	/// The SyncResult of every record of an exchange, in the order they were handled.
	/// </summary>
	public class SyncResults : ArrayList
	{
		public void AddResult(bool success, int id, string description, string type, string action, string direction)
		{
			SyncResult result = new SyncResult();
			result.Success = success;
			result.ID = id;
			result.Description = description;
			result.Type = type;
			result.Action = action;
			result.Direction = direction;
			Add(result);
		}

		/// <summary>
		/// One SyncResultSummary per record type, in the order the types first occur.
		/// </summary>
		public ArrayList Summary
		{
			get
			{
				ArrayList summary = new ArrayList();
				Hashtable byType = new Hashtable();
				foreach (SyncResult result in this)
				{
					SyncResultSummary item = (SyncResultSummary)byType[result.Type];
					if (item == null)
					{
						item = new SyncResultSummary();
						item.Type = result.Type;
						byType[result.Type] = item;
						summary.Add(item);
					}
					bool upload = result.Direction == "Upload";
					if (result.Success && upload)
						item.UploadSuccess++;
					else if (result.Success)
						item.DownloadSuccess++;
					else if (upload)
						item.UploadFail++;
					else
						item.DownloadFail++;
				}
				return summary;
			}
		}
	}
}
