using System;
using System.Collections;
using System.Windows.Forms;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// Orders the rows of the dive log list by SortColumn: the dive number (column 0) as a
	/// number, the date (column 1, ToShortDateString) as a date, the others as text ignoring case.
	/// Order None leaves the rows as they are.
	/// </summary>
	public class ListViewColumnDivesSorter : IComparer
	{
		private int ColumnToSort = 0;
		private SortOrder OrderOfSort = SortOrder.None;
		private CaseInsensitiveComparer ObjectCompare = new CaseInsensitiveComparer();

		public int Compare(object x, object y)
		{
			string textX = ((ListViewItem)x).SubItems[ColumnToSort].Text;
			string textY = ((ListViewItem)y).SubItems[ColumnToSort].Text;
			int compareResult;

			if (ColumnToSort == 0)
				compareResult = int.Parse(textX).CompareTo(int.Parse(textY));
			else if (ColumnToSort == 1)
				compareResult = DateTime.Parse(textX).CompareTo(DateTime.Parse(textY));
			else
				compareResult = ObjectCompare.Compare(textX, textY);

			if (OrderOfSort == SortOrder.Ascending)
				return compareResult;
			else if (OrderOfSort == SortOrder.Descending)
				return -compareResult;
			else
				return 0;
		}

		public int SortColumn
		{
			set { ColumnToSort = value; }
			get { return ColumnToSort; }
		}

		public SortOrder Order
		{
			set { OrderOfSort = value; }
			get { return OrderOfSort; }
		}
	}
}
