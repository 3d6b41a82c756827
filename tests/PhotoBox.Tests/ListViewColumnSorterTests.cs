/*
 * Checks that ListViewColumnSorter orders items by the chosen column and can reverse that order.
 * It sorts three items by their second column in both directions and compares the item ids in
 * first-column order.
 */
using System.Collections;
using System.Windows.Forms;
using Lorririx.API;
using Xunit;

namespace PhotoBox.Tests
{
    public class ListViewColumnSorterTests
    {
        [Fact]
        public void SortsByColumnBothWays()
        {
            ArrayList items = new ArrayList {
                new ListViewItem(new string[] { "1", "beta" }),
                new ListViewItem(new string[] { "2", "Gamma" }),
                new ListViewItem(new string[] { "3", "alpha" }) };
            ListViewColumnSorter sorter = new ListViewColumnSorter();
            sorter.SortColumn = 1;
            sorter.Order = SortOrder.Ascending;
            items.Sort(sorter);
            // alpha, beta, Gamma: capital "Gamma" sorts after the lower-case names, so the
            // comparison ignores case.
            Assert.Equal("3 1 2", Ids(items));
            sorter.Order = SortOrder.Descending;
            items.Sort(sorter);
            Assert.Equal("2 1 3", Ids(items));
        }

        /// <summary>
        /// Joins each item's first-column text with spaces, e.g. "3 1 2".
        /// </summary>
        static string Ids(ArrayList items)
        {
            string ids = "";
            foreach (ListViewItem item in items)
                ids += " " + item.Text;
            return ids.Trim();
        }
    }
}
