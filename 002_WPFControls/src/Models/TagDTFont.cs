using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WPFControls.Models
{
    /// <summary>
    /// A System.Drawing.Font in WPF's terms: a cell's own font, and what the table, the drag
    /// overlay and the move window are given.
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

        public void ApplyTo(Control control)
        {
            control.FontFamily = FontFamily;
            control.FontSize = FontSize;
            control.FontStyle = FontStyle;
            control.FontWeight = FontWeight;
        }
    }
}
