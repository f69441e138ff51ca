using System.Windows.Forms;

namespace Pelnomex.Controls.TabControl
{
    /// <summary>
    /// A file of a list tab; its Tag holds the document.
    /// </summary>
    public class ListItem : ListViewItem
    {
        public ListItem(string text) : base(text)
        {
        }
    }
}
