using System;
using System.Drawing;

namespace PxUtils
{
    /// <summary>
    /// A straight line of a drawing: its two ends, colour and thickness.
    /// </summary>
    public class Line
    {
        public Point Origin { get; set; }
        public Point End { get; set; }
        public Color Color { get; set; }
        public int Thickness { get; set; }
    }
}
