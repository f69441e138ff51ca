/*
 * Text-box properties for a date field. After the base readers run, an empty Text is filled with
 * the current local time, formatted by the date_custom_long_format resource string.
 */
using System;
using System.Xml.Linq;

using PdfSharp.Drawing;

namespace FormBuilder
{
    public class PXDateControlProperties : PXTextBoxProperties
    {
        public override bool SetProperties(double conversionRatio, XElement propElement, XPoint locOffset, int pageOffset)
        {
            bool hasProperties = base.SetProperties(conversionRatio, propElement, locOffset, pageOffset);
            if (string.IsNullOrEmpty(Text))
            {
                // Walks from the parent up to the root without testing the element itself; only a
                // PXDateDisplayPanel ancestor triggers the date.
                for (XElement parent = propElement.Parent; parent != null; parent = parent.Parent)
                {
                    if (parent.Name == "PXDateDisplayPanel")
                    {
                        Text = DateTime.Now.ToString(Resources.date_custom_long_format);
                        break;
                    }
                }
            }
            return hasProperties;
        }
    }
}
