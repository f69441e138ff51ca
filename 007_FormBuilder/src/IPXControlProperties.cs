using System.Xml.Linq;
using PdfSharp.Drawing;

namespace FormBuilder
{
    /// <summary>
    /// The drawing properties of one form element, read from its Properties element.
    /// </summary>
    public interface IPXControlProperties
    {
        /// <summary>
        /// Reads the element's children, scaled by conversionRatio and placed at locOffset less
        /// pageOffset. False when the element has no children.
        /// </summary>
        bool SetProperties(double conversionRatio, XElement propElement, XPoint locOffset, int pageOffset);
    }
}
