using System.Collections; // Needed for IComparer
using System.Windows.Forms; // Needed for CaseInsensitiveComparer, ListView, ListViewItem, SortOrder

namespace Lorririx.API
{
    /// <summary>
    /// This class is an implementation of the 'IComparer' interface.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        /// <summary>
        /// 指定要按其比较的列所各个ListView。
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
        /// 类构造函数。初始化的各种“ ColumnSorter'。
        /// </summary>
        public ListViewColumnSorter()
        {
            // 初始化默认排序列。
            ColumnToSort = 0;

            // 初始化的升序排序方式。
            OrderOfSort = SortOrder.None;

            //初始化与较大小写无关的对象。
            ObjectCompare = new CaseInsensitiveComparer();
        }

        /// <summary>
        /// 此方法是使用的，通过“ ListView”控制来比较两者的两个ListView项。
        /// </summary>
        public int Compare(object x, object y)
        {
            int compareResult;
            ListViewItem listviewX, listviewY;

            // 强制转换对象是一个ListViewItem的比较对象
            listviewX = (ListViewItem)x;
            listviewY = (ListViewItem)y;

            // 比较两列的使用CompareTo方法。
            compareResult = ObjectCompare.Compare(listviewX.SubItems[ColumnToSort].Text, listviewY.SubItems[ColumnToSort].Text);
            // 的Sort方法的基础上，所产生的正常或负。 
            if (OrderOfSort == SortOrder.Ascending)
            {
                // 比较的排序规则是“升序”，因此复归的结果与返回。
                return compareResult;
            }
            else if (OrderOfSort == SortOrder.Descending)
            {
                // 比较的排序规则是“降序”，因此颠倒正常的或负面的结果。
                return (-compareResult);
            }
            else
            {
                // 返回零为了表示他们是平等的。
                return 0;
            }
        }

        /// <summary>
        ///设置工程进行排序。
        /// </summary>
        public int SortColumn
        {
            set
            {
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
                OrderOfSort = value;
            }
            get
            {
                return OrderOfSort;
            }
        }
    }
}
