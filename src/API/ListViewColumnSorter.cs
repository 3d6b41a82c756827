using System.Collections; // Needed for IComparer, CaseInsensitiveComparer
using System.Windows.Forms; // Needed for ListViewItem, SortOrder

namespace Lorririx.API
{
    /// <summary>
    /// This class is an implementation of the 'IComparer' interface.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        /// <summary>
        /// 按其排序的列。
        /// </summary>
        private int ColumnToSort;
        /// <summary>
        /// 指定的升序或降序排序顺序。
        /// </summary>
        private SortOrder OrderOfSort;
        /// <summary>
        /// 不区分大小写的字符串比较。
        /// </summary>
        private CaseInsensitiveComparer ObjectCompare;

        /// <summary>
        /// 构造函数,初始化排序列、顺序和比较器。
        /// </summary>
        public ListViewColumnSorter()
        {
            // 初始化默认排序列。
            ColumnToSort = 0;

            // 默认不排序。
            OrderOfSort = SortOrder.None;

            // 不区分大小写的比较器。
            ObjectCompare = new CaseInsensitiveComparer();
        }

        /// <summary>
        /// 比较两个ListView项,供ListView排序时调用。
        /// </summary>
        public int Compare(object x, object y)
        {
            // Items are compared by the text of one column, so numbers sort as strings: "10" comes
            // before "9".
            int compareResult;
            ListViewItem listviewX, listviewY;

            // 比较的对象是ListViewItem
            listviewX = (ListViewItem)x;
            // Both arguments must be ListViewItem, or the cast throws InvalidCastException.
            // SortColumn must also be a valid subitem index for every item, or SubItems throws
            // ArgumentOutOfRangeException.
            listviewY = (ListViewItem)y;

            // 比较两项在排序列上的文本。
            compareResult = ObjectCompare.Compare(listviewX.SubItems[ColumnToSort].Text, listviewY.SubItems[ColumnToSort].Text);
            // 按排序顺序返回比较结果。
            if (OrderOfSort == SortOrder.Ascending)
            {
                // 升序,直接返回比较结果。
                return compareResult;
            }
            else if (OrderOfSort == SortOrder.Descending)
            {
                // 降序,返回相反的结果。
                return (-compareResult);
            }
            else
            {
                // 不排序时返回零,视为相等。
                return 0;
            }
        }

        /// <summary>
        /// 按其排序的列。
        /// </summary>
        public int SortColumn
        {
            set
            {
                // Only stores the column. The list is re-sorted only when the ListView is told to
                // sort again.
                ColumnToSort = value;
            }
            get
            {
                return ColumnToSort;
            }
        }

        /// <summary>
        /// 设置升序或降序。
        /// </summary>
        public SortOrder Order
        {
            set
            {
                // Ascending returns the comparer's result and Descending negates it. Any other
                // value makes every pair equal.
                OrderOfSort = value;
            }
            get
            {
                return OrderOfSort;
            }
        }
    }
}
