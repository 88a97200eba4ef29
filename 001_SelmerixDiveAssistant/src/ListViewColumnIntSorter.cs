using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// Orders ListView rows by the text of column SortColumn: as numbers when both texts are
	/// numbers (so 10 comes after 9), otherwise as text. Order None keeps the rows as they are.
	/// </summary>
	public class ListViewColumnIntSorter : IComparer
	{
		private int m_SortColumn = 0;
		private SortOrder m_Order = SortOrder.Ascending;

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
			string textX = ((ListViewItem)x).SubItems[m_SortColumn].Text;
			string textY = ((ListViewItem)y).SubItems[m_SortColumn].Text;
			double numberX, numberY;
			int result;
			if (double.TryParse(textX, NumberStyles.Float, CultureInfo.CurrentCulture, out numberX)
				&& double.TryParse(textY, NumberStyles.Float, CultureInfo.CurrentCulture, out numberY))
				result = numberX.CompareTo(numberY);
			else
				result = String.Compare(textX, textY, true);

			if (m_Order == SortOrder.Descending)
				return -result;
			if (m_Order == SortOrder.None)
				return 0;
			return result;
		}
	}
}
