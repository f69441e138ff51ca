/*
 * User control that hosts the Windows Media Player ActiveX control.
 */
using System.Windows.Forms;

namespace Pelnomex.Controls.TabControl
{
    public partial class WinMedia : UserControl 
    {
        public WinMedia()
        {
            InitializeComponent();

        }
    }
}
