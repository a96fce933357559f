/*
 * Sorts ListView rows by parsing one column's text as integers, so "10" follows "9" instead of
 * preceding it as text would.
 */
using System.Collections;
using System.Windows.Forms;

namespace LaserProtect
{
    /// <summary>
    /// 按列比较ListView的项，列内容为点的序号，按数值排序
    /// </summary>
    public class ListViewItemComparer : IComparer
    {
        private int col;

        public ListViewItemComparer(int column)
        {
            col = column;
        }

        public int Compare(object x, object y)
        {
            // Empty or non-numeric cell text makes int.Parse throw.
            return int.Parse(((ListViewItem)x).SubItems[col].Text).CompareTo(int.Parse(((ListViewItem)y).SubItems[col].Text));
        }
    }
}
