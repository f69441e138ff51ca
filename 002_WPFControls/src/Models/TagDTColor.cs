using System.Windows.Media;

namespace WPFControls.Models
{
    /// <summary>
    /// The colours of a cell, plain and selected. A value type: a copy keeps its colours when the
    /// original changes.
    /// </summary>
    public struct TagDTColor
    {
        public Color BkgrdColor { get; set; }
        public Color TextColor { get; set; }
        public Color SelBkgrdColor { get; set; }
        public Color SelTextColor { get; set; }

        /// <summary>
        /// Black on white, white on black when selected.
        /// </summary>
        public static TagDTColor Default
        {
            get { return new TagDTColor { BkgrdColor = Colors.White, TextColor = Colors.Black, SelBkgrdColor = Colors.Black, SelTextColor = Colors.White }; }
        }
    }
}
