using System.Windows.Forms;
using Pelnomex.Controls.Properties ;




namespace Pelnomex.Controls
{
    public class ToolTipHelper
    {

        private static ToolTip tooltip;

        /// <summary>
        /// Shows the illegal-character balloon below control, offset by xoffset/yoffset, for 3000
        /// ms. The balloon shown before is released.
        /// </summary>
        public static void SetToolTip(IWin32Window window, Control control, int xoffset, int yoffset)
        {
            if (tooltip != null)
            {
                tooltip.Dispose();
            }
            tooltip = new ToolTip();

            tooltip.IsBalloon = true;
            tooltip.ShowAlways = true;
            tooltip.ReshowDelay = 2000;
            tooltip.Show(Resources.IllegalCharacter, window, control.Left + xoffset, control.Bottom + yoffset, 3000);
        }
    }
}
