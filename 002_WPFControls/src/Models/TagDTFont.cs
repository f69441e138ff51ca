using System.Windows;
using System.Windows.Media;

namespace WPFControls.Models
{
    /// <summary>
    /// A cell's own font, in WPF's terms, made from a System.Drawing.Font as SetDTFont makes the
    /// table's.
    /// </summary>
    public class TagDTFont
    {
        public TagDTFont(System.Drawing.Font font)
        {
            FontFamily = new FontFamily(font.FontFamily.GetName(0));
            FontSize = font.Size;
            FontStyle = font.Italic ? FontStyles.Italic : FontStyles.Normal;
            FontWeight = font.Bold ? FontWeights.Bold : FontWeights.Normal;
        }

        public FontFamily FontFamily { get; }
        public double FontSize { get; }
        public FontStyle FontStyle { get; }
        public FontWeight FontWeight { get; }
    }
}
