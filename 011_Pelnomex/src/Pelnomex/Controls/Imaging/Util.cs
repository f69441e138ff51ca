using System;
using System.Drawing;
using System.Windows.Forms;

namespace Pelnomex.Controls.Imaging
{
    internal static class Util
    {
        /// <summary>
        /// The cursor stored in this assembly under the manifest name.
        /// </summary>
        public static Cursor CreateCursorFromFile(string manifestName)
        {
            using (System.IO.Stream stream = typeof(Util).Assembly.GetManifestResourceStream(manifestName))
                return new Cursor(stream);
        }

        /// <summary>
        /// A copy of the image, height pixels high, its width in proportion.
        /// </summary>
        public static Image CreateThumbnail(Image image, int height)
        {
            height = Math.Max(1, height);
            int width = Math.Max(1, (int)Math.Round((double)image.Width * height / image.Height));
            return new Bitmap(image, width, height);
        }

        /// <summary>
        /// The largest rectangle of the image's proportions that fits in bounds, centred in it;
        /// without enlarge, an image smaller than bounds keeps its size.
        /// </summary>
        public static Rectangle ScaleToFit(Image image, Rectangle bounds, bool enlarge)
        {
            double scale = Math.Min((double)bounds.Width / image.Width, (double)bounds.Height / image.Height);
            if (!enlarge)
                scale = Math.Min(scale, 1);
            int width = (int)Math.Round(image.Width * scale), height = (int)Math.Round(image.Height * scale);
            return new Rectangle(bounds.X + (bounds.Width - width) / 2, bounds.Y + (bounds.Height - height) / 2, width, height);
        }
    }
}
