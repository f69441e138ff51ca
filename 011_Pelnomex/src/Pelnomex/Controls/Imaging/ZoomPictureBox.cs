using System;
using System.Drawing;
using System.Windows.Forms;

namespace Pelnomex.Controls.Imaging
{
    /// <summary>
    /// Shows a picture at a zoom rate, scrolled when larger than the box, with the PictureTracker
    /// overview in its top right corner: the tracker's buttons zoom, dragging its highlight
    /// scrolls, and the highlight follows what the box shows.
    /// </summary>
    public class ZoomPictureBox : UserControl
    {
        private readonly Panel view = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = SystemColors.AppWorkspace };
        private readonly PictureBox box = new PictureBox { Location = Point.Empty };
        private readonly PictureTracker tracker = new PictureTracker { Size = new Size(160, 140) };
        private Image picture;
        private int zoomRate = 100;

        public ZoomPictureBox()
        {
            view.Controls.Add(box);
            // Drawn here, stretched to the box's size at the zoom rate.
            box.Paint += (sender, e) => { if (picture != null) e.Graphics.DrawImage(picture, box.ClientRectangle); };
            Controls.Add(tracker);
            Controls.Add(view);
            tracker.BringToFront();
            tracker.ZoomPictureEvent += Zoom;
            tracker.ScrollPictureEvent += (x, y) => view.AutoScrollPosition = new Point(
                -view.AutoScrollPosition.X + (int)(x * box.Width), -view.AutoScrollPosition.Y + (int)(y * box.Height));
            view.Scroll += (sender, e) => Track();
            view.Resize += (sender, e) => { PlaceTracker(); Track(); };
        }

        /// <summary>
        /// The file the picture came from.
        /// </summary>
        public string ImagePath { get; set; }

        /// <summary>
        /// The picture shown, at actual size when it is set.
        /// </summary>
        public Image Picture
        {
            get { return picture; }
            set
            {
                picture = value;
                tracker.Picture = value;
                tracker.Visible = value != null;
                ZoomRate = 100;
            }
        }

        public int ZoomRate
        {
            get { return zoomRate; }
            set
            {
                zoomRate = Math.Max(1, value);
                tracker.ZoomRate = zoomRate;
                if (picture != null)
                    box.Size = new Size(picture.Width * zoomRate / 100, picture.Height * zoomRate / 100);
                box.Invalidate();
                Track();
            }
        }

        private void Zoom(PictureEvent pe)
        {
            if (picture == null)
                return;
            Size room = view.ClientSize;
            switch (pe)
            {
                case PictureEvent.ZoomIn: ZoomRate = zoomRate * 5 / 4; break;
                case PictureEvent.ZoomOut: ZoomRate = zoomRate * 4 / 5; break;
                case PictureEvent.ActualSize: ZoomRate = 100; break;
                case PictureEvent.FitWidth: ZoomRate = room.Width * 100 / picture.Width; break;
                default: ZoomRate = Math.Min(room.Width * 100 / picture.Width, room.Height * 100 / picture.Height); break;
            }
        }

        private void PlaceTracker()
        {
            tracker.Location = new Point(Math.Max(0, ClientSize.Width - tracker.Width - 20), 4);
        }

        /// <summary>
        /// Tells the tracker which part of the picture the box shows.
        /// </summary>
        private void Track()
        {
            if (picture == null || box.Width == 0 || box.Height == 0)
                return;
            Rectangle shown = Rectangle.Intersect(new Rectangle(-view.AutoScrollPosition.X, -view.AutoScrollPosition.Y, view.ClientSize.Width, view.ClientSize.Height),
                new Rectangle(Point.Empty, box.Size));
            tracker.OnPictureBoxPainted(shown, new Rectangle(Point.Empty, box.Size));
        }
    }
}
