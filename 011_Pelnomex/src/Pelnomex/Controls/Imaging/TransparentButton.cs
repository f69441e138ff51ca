using System.Drawing;
using System.Windows.Forms;

namespace Pelnomex.Controls.Imaging
{
    /// <summary>
    /// A flat image button with no background of its own.
    /// </summary>
    internal class TransparentButton : Button
    {
        public TransparentButton()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            FlatAppearance.MouseOverBackColor = Color.FromArgb(60, SystemColors.Highlight);
            BackColor = Color.Transparent;
        }
    }
}
