/*
 * Compares two ListView items by the text of the sub-item in one fixed column, using the
 * culture-sensitive String.Compare; column 0 is the item's own text.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Dratavex.Forms
{
	/// <summary>
	/// This class is an implementation of the 'IComparer' interface.
	/// </summary>
	public class ListViewItemComparer : IComparer 
	{
		private int col;
        public ListViewItemComparer()
        {
            col = 0;
        }
        public ListViewItemComparer(int column)
        {
            col = column;
        }
        /// <summary>
        /// Both arguments must be ListViewItems that have a sub-item at col, or the cast or the
        /// index throws.
        /// </summary>
        public int Compare(object x, object y)
        {
            return String.Compare(((ListViewItem)x).SubItems[col].Text, 
				((ListViewItem.ListViewSubItem)(((ListViewItem)y).SubItems[col])).Text);
        }
    }
}
