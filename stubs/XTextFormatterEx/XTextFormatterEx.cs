// Stand-in for XTextFormatterEx (outside code that no registry serves), a text formatter for
// PDFsharp that measures before it draws. Only the members 007_FormBuilder calls: the text is
// broken into lines at spaces and line breaks to fit the layout width, measured with the
// XGraphics, and drawn line by line.
using System;
using System.Collections.Generic;

namespace PdfSharp.Drawing.Layout
{
    public class XTextFormatterEx
    {
        readonly XGraphics gfx;
        readonly List<string> lines = new List<string>();
        XFont font;

        public XTextFormatterEx(XGraphics gfx)
        {
            this.gfx = gfx;
        }

        public XParagraphAlignment Alignment { get; set; }

        /// <summary>
        /// Where the prepared lines are drawn; setting it after PrepareDrawString moves them
        /// without breaking them again.
        /// </summary>
        public XRect LayoutRectangle { get; set; }

        /// <summary>
        /// Breaks the text into lines of the layout's width and keeps those that fit its height.
        /// lastFittingChar is the index of the last character kept (-1 for none) and neededHeight
        /// the height of the kept lines.
        /// </summary>
        public void PrepareDrawString(string text, XFont font, XRect layoutRectangle, out int lastFittingChar, out double neededHeight)
        {
            this.font = font;
            LayoutRectangle = layoutRectangle;
            lines.Clear();
            lastFittingChar = -1;
            double lineHeight = font.GetHeight();
            int start = 0;
            while (start < text.Length && (lines.Count + 1) * lineHeight <= layoutRectangle.Height)
            {
                int end = LineEnd(text, start, layoutRectangle.Width);
                lines.Add(text.Substring(start, end - start).TrimEnd(' ', '\r', '\n'));
                lastFittingChar = end - 1;
                start = end;
            }
            neededHeight = lines.Count * lineHeight;
        }

        /// <summary>
        /// The index after the last character of the line that starts at start: after a line
        /// break, after the last space that still fits, or, for a word wider than the line, after
        /// its last fitting character.
        /// </summary>
        int LineEnd(string text, int start, double width)
        {
            int end = start, fits = -1;
            while (end < text.Length)
            {
                if (text[end] == '\n')
                    return end + 1;
                end++;
                if (end == text.Length || text[end] == ' ' || text[end] == '\n')
                {
                    if (gfx.MeasureString(text.Substring(start, end - start).TrimEnd('\r'), font).Width > width)
                        break;
                    fits = end;
                }
            }
            if (fits < 0)
            {
                fits = start + 1;
                while (fits < text.Length && gfx.MeasureString(text.Substring(start, fits + 1 - start), font).Width <= width)
                    fits++;
                return fits;
            }
            while (fits < text.Length && text[fits] == ' ')
                fits++;
            return fits < text.Length && text[fits] == '\n' ? fits + 1 : fits;
        }

        /// <summary>
        /// Draws the lines kept by PrepareDrawString, aligned in LayoutRectangle.
        /// </summary>
        public void DrawString(XBrush brush)
        {
            double lineHeight = font.GetHeight();
            for (int i = 0; i < lines.Count; i++)
            {
                double x = LayoutRectangle.X;
                double free = LayoutRectangle.Width - gfx.MeasureString(lines[i], font).Width;
                if (Alignment == XParagraphAlignment.Center)
                    x += free / 2;
                else if (Alignment == XParagraphAlignment.Right)
                    x += free;
                gfx.DrawString(lines[i], font, brush, x, LayoutRectangle.Y + i * lineHeight, XStringFormats.TopLeft);
            }
        }
    }
}
