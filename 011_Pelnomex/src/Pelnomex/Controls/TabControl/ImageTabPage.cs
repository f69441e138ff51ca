using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Pelnomex.Controls.Imaging;

namespace Pelnomex.Controls.TabControl
{
    /// <summary>
    /// A tab that shows one picture in a zoomable picture box.
    /// </summary>
    public class ImageTabPage : BaseTabPage
    {
        protected ZoomPictureBox m_picbox;
        private object m_tag;

        public ImageTabPage(Size size)
            : base(size)
        {
        }

        public override TabType TypeOfTab
        {
            get { return TabType.ImageTabPage; }
        }

        public override object TabTag
        {
            get { return m_tag; }
            set { m_tag = value; }
        }

        public override bool CanRemove
        {
            get { return true; }
        }

        public override void BeginTabLayOut()
        {
            m_picbox = new ZoomPictureBox { Dock = DockStyle.Fill };
        }

        /// <summary>
        /// The picture box takes the room the page's other controls leave.
        /// </summary>
        public override void EndTabLayOut()
        {
            AddControl(m_picbox);
            m_picbox.BringToFront();
        }

        /// <summary>
        /// Shows the picture file whose path obj gives; the file is not kept open.
        /// </summary>
        public override void AddItem(object obj, bool flag)
        {
            using (Stream file = File.OpenRead(obj.ToString()))
            using (Image image = Image.FromStream(file))
            {
                m_picbox.ImagePath = obj.ToString();
                m_picbox.Picture = new Bitmap(image);
            }
        }

        public override void MoveItem(object obj)
        {
        }

        public override void RemoveItem(object obj)
        {
            ClearItem();
        }

        public override void ClearItem()
        {
            m_picbox.ImagePath = null;
            m_picbox.Picture = null;
        }

        public override void SetOption(params object[] args)
        {
        }
    }
}
