using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Drawing;

namespace FormBuilder
{
    /// <summary>
    /// The bridges between System.Drawing and PDFsharp that its GDI+ build had and its core
    /// build lacks.
    /// </summary>
    public static class GdiExtensions
    {
        /// <summary>
        /// The image as a PDF image, through PNG, so transparency is kept.
        /// </summary>
        public static XImage ToXImage(this Image image)
        {
            MemoryStream stream = new MemoryStream();
            image.Save(stream, ImageFormat.Png);
            stream.Position = 0;
            return XImage.FromStream(stream);
        }

        public static Color ToGdiColor(this XColor color)
        {
            return Color.FromArgb((int)(color.A * 255 + 0.5), color.R, color.G, color.B);
        }

        public static void DrawLine(this XGraphics graphics, XPen pen, Point origin, Point end)
        {
            graphics.DrawLine(pen, origin.X, origin.Y, end.X, end.Y);
        }
    }
}
