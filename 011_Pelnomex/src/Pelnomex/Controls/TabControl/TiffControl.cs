/*
 * Shows one page at a time of a multi-page image in a ZoomPictureBox that the caller supplies,
 * with previous and next buttons and a page label. SetCurrentImage reads the frame count along the
 * image's first frame dimension and shows page 0. ShowPage selects that frame on the image, hands
 * the picture box a bitmap copy of it, and keeps the zoom rate the user had.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Pelnomex.Controls.Imaging;
using Pelnomex.Controls.Properties;

namespace Pelnomex.Controls.TabControl
{
    /// <summary>
    /// Turns the pages of a multi-page image (TIFF) shown in a picture box: previous, next and
    /// "Page n of m".
    /// </summary>
    public class TiffControl : Panel
    {
        private readonly ZoomPictureBox picbox;
        private readonly Button btnPrevious = new Button { Name = "btnPrevious", Text = "<", Dock = DockStyle.Left, Width = 40 };
        private readonly Button btnNext = new Button { Name = "btnNext", Text = ">", Dock = DockStyle.Right, Width = 40 };
        private readonly Label lblPage = new Label { Name = "lblPage", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private Image image;
        private FrameDimension dimension;
        private int page, pages;

        public TiffControl(ZoomPictureBox picbox)
        {
            this.picbox = picbox;
            Height = 28;
            Controls.AddRange(new Control[] { lblPage, btnPrevious, btnNext });
            btnPrevious.Click += (sender, e) => ShowPage(page - 1);
            btnNext.Click += (sender, e) => ShowPage(page + 1);
        }

        public void SetCurrentImage(Image img)
        {
            image = img;
            dimension = new FrameDimension(img.FrameDimensionsList[0]);
            pages = img.GetFrameCount(dimension);
            ShowPage(0);
        }

        private void ShowPage(int index)
        {
            // Out-of-range indexes are ignored, so a click past either end does nothing; before
            // SetCurrentImage, pages is 0 and every index is ignored.
            if (index < 0 || index >= pages)
                return;
            page = index;
            image.SelectActiveFrame(dimension, page);
            // Setting Picture resets the zoom to 100, so the rate is read first and restored
            // after.
            int zoom = picbox.ZoomRate;
            // A copy of the page, as ImageTabPage gives: Mono draws no multi-page image on screen.
            picbox.Picture = new Bitmap(image);
            picbox.ZoomRate = zoom;
            // page is zero-based, so index 2 of a 5-page image passes 3 and 5 to the format.
            lblPage.Text = string.Format(Resources.PageOf, page + 1, pages);
            // The buttons go grey at the first and last page.
            btnPrevious.Enabled = page > 0;
            btnNext.Enabled = page < pages - 1;
        }
    }
}
