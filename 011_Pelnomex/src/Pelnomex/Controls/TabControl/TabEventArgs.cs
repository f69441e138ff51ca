/*
 * Carries the tab page or list item that a tab event concerns. A page is given through the
 * constructor or TabPage, while ThumbnailPage builds one with the parameterless constructor and
 * sets only listViewItem.
 */
using System;
using System.Windows.Forms;

namespace Pelnomex.Controls.TabControl
{
    public class TabEventArgs : EventArgs
    {
        private BaseTabPage m_page;

        public BaseTabPage TabPage
        {
            get
            {
                return m_page;
            }

            set
            {
                m_page = value;
            }
        }

        /// <summary>
        /// Set by code outside this class. ToString falls back to it only when no page was given,
        /// so if neither is set that call dereferences null.
        /// </summary>
        public ListViewItem listViewItem
        {
            get;
            set;
        }

        public TabEventArgs()
        {
        }

        public TabEventArgs(BaseTabPage page)
        {
            m_page = page;
        }

        /// <summary>
        /// The page's text, or the list item's for args built without a page.
        /// </summary>
        public override string ToString()
        {
            return m_page != null ? m_page.Text : listViewItem.Text;
        }
    }
}
