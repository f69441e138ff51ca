/*
 * Radio-button variant of the check-box properties. Only the drawn control changes, so the glyph
 * is a RadioButton, and all XML reading stays with the base class.
 */
using System.Windows.Forms;
using System.Xml.Linq;
using PdfSharp.Drawing;

namespace FormBuilder
{
    public class PXRadioButtonProperties : PXCheckBoxProperties
    {
        public override Control InitControl()
        {
            return new RadioButton()
            {
                Checked = Checked,
            };
        }
        public override bool SetProperties(double conversionRatio, XElement propElement, XPoint locOffset, int pageOffset)
        {
            return base.SetProperties(conversionRatio, propElement, locOffset, pageOffset);
        }
    }
}
