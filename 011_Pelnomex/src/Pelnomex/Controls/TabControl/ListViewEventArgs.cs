using System;
using System.Drawing;
using System.Windows.Forms;

namespace Pelnomex.Controls.TabControl
{
    /// <summary>
    /// The item of a list under the mouse (null between items) and the mouse's place in the list.
    /// </summary>
    public class ListViewEventArgs : EventArgs
    {
        public ListViewEventArgs(ListViewItem item, Point location)
        {
            Item = item;
            Location = location;
        }

        public ListViewItem Item { get; private set; }
        public Point Location { get; private set; }
    }
}
