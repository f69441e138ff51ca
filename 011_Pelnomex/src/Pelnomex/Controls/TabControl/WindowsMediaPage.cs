/*
 * Tab page that plays one media file in an embedded WinMedia control. The layout pass docks the
 * player and then adds it, and item calls set or clear the player's URL.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
namespace Pelnomex.Controls.TabControl
{
    public class WindowsMediaPage : BaseTabPage
    {
        /// <summary>
        /// Backing store for TabTag; nothing else here reads it.
        /// </summary>
        private object m_tag;
        public override TabType TypeOfTab
        {
            get
            {
                return TabType.WindowsMediaPage;
            }

        }
        public override object TabTag
        {
            get
            {
                return m_tag;
            }
            set
            {
                m_tag = value;
            }
        }
        public override bool CanRemove
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Created with the page, but it becomes visible only after EndTabLayOut adds it to
        /// Controls.
        /// </summary>
        WinMedia m_wmp = new WinMedia ();
        public WindowsMediaPage (Size size)
            : base (size)
        {

        }
        public override void BeginTabLayOut ()
        {
            m_wmp.Dock = DockStyle.Fill;
        }
        public override void EndTabLayOut ()
        {
            this.Controls.Add (m_wmp);
        }
        
        /// <summary>
        /// Loads obj.ToString() as the media URL, replacing whatever was loaded before. The flag is
        /// not read, and a null obj throws.
        /// </summary>
        public override void AddItem (object obj, bool flag)
        {
            try
            {
                m_wmp.axWindowsMediaPlayer1.URL = obj.ToString ();
            }
            catch (Exception ex)
            {
                throw ex  ;
            }
        }
        public override void MoveItem (object obj)
        {
        }
        /// <summary>
        /// Ignores obj and clears the URL, the same as ClearItem, because the page holds only one
        /// item.
        /// </summary>
        public override void RemoveItem (object obj)
        {
            m_wmp.axWindowsMediaPlayer1.URL = null;
        }

        public override void ClearItem ()
        {
            m_wmp.axWindowsMediaPlayer1.URL = null;

        }

        /// <summary>
        /// A media page has no options.
        /// </summary>
        public override void SetOption (params object[] args)
        {
        }
    }
}
