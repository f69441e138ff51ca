using System;
using System.Windows;
using System.Windows.Media;

namespace WPFControls.Models
{
    /// <summary>
    /// The appointment being moved: its colour, place and size in the grid, shadow, font and the
    /// lines of text shown on it (the first NumStrings of Strings).
    /// </summary>
    public class MWData
    {
        public Color HatchColour { get; set; }
        public Rect Size { get; set; }
        public Double ShadowDepth { get; set; }
        public System.Drawing.Font DTFont { get; set; }
        public Int32 NumStrings { get; set; }
        public String[] Strings { get; set; }
    }
}
