/*
 * Supplies menu strip gradient colours from application settings, read on each access, so
 * renderers using this table follow the configured begin and end colours.
 */
using Pelnomex.Controls.Properties;
using System.Drawing;
namespace System.Windows.Forms
{

    public class CustomMenuStripColorTable : ProfessionalColorTable
    {
        public override Color MenuStripGradientBegin
        {
            get
            {
                return Settings.Default.MenuStripGradientBegin;
            }
        }

        public override Color MenuStripGradientEnd
        {
            get
            {
                return Settings.Default.MenuStripGradientEnd;
            }
        }
    }
}
