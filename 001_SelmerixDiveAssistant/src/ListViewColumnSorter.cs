using System.Collections;
using System.Windows.Forms;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// Sorts list view rows by the text of one column, ignoring case. With Order None the rows
	/// keep the order they were added in.
	/// </summary>
	public class ListViewColumnSorter : IComparer
	{
		private int m_SortColumn = 0;
		private SortOrder m_Order = SortOrder.None;
		private CaseInsensitiveComparer textCompare = new CaseInsensitiveComparer();

		public int SortColumn
		{
			get { return m_SortColumn; }
			set { m_SortColumn = value; }
		}

		public SortOrder Order
		{
			get { return m_Order; }
			set { m_Order = value; }
		}

		public int Compare(object x, object y)
		{
			int result = textCompare.Compare(((ListViewItem)x).SubItems[m_SortColumn].Text, ((ListViewItem)y).SubItems[m_SortColumn].Text);
			if (m_Order == SortOrder.Ascending)
				return result;
			if (m_Order == SortOrder.Descending)
				return -result;
			return 0;
		}
	}
}
