/*
 * Text-box properties: after the base control readers, reads whether the box is multiline and how
 * its text is aligned. StringFormat turns that alignment into a PDFsharp string format that puts
 * the text at the top of the box.
 */
using System;
using System.Xml.Linq;
using System.Windows.Forms;

using PdfSharp.Drawing;

namespace FormBuilder
{
    public class PXTextBoxProperties : PXControlProperties
    {
        public bool Multiline { get; set; }
        public HorizontalAlignment TextAlign { get; set; }

        public XStringFormat StringFormat
        {
            get
            {
                // Line alignment is Near, so text starts at the top. Left, Center and Right map to
                // Near, Center and Far.
                XStringFormat sf = new XStringFormat();
                sf.LineAlignment = XLineAlignment.Near;
                if (TextAlign == HorizontalAlignment.Center)
                {
                    sf.Alignment = XStringAlignment.Center;
                }
                else if (TextAlign == HorizontalAlignment.Left)
                {
                    sf.Alignment = XStringAlignment.Near;
                }
                else if (TextAlign == HorizontalAlignment.Right)
                {
                    sf.Alignment = XStringAlignment.Far;
                }
                return sf;
            }
        }

        public override bool SetProperties(double conversionRatio, XElement propElement, XPoint locOffset, int pageOffset)
        {
            bool hasProperties = base.SetProperties(conversionRatio, propElement, locOffset, pageOffset);
            if (propElement.HasElements)
            {
                // A second pass over the same children; the base pass has already taken the shared
                // names such as Text and Size.
                foreach (var prop in propElement.Elements())
                {
                    ReadMultiline(prop);
                    ReadTextAlign(prop);
                }
                hasProperties = true;
            }
            return hasProperties;
        }

        protected void ReadMultiline(XElement prop)
        {
            if(prop.Name == "Multiline")
            {
                // Accepts True or False in any letter case; other text throws FormatException.
                Multiline = Convert.ToBoolean(prop.Value);    
            }
        }

        protected void ReadTextAlign(XElement prop)
        {
            if (prop.Name == "TextAlign")
            {
                // Matches the enum names exactly, so only Left, Center or Right change the value.
                // Anything else leaves the earlier value, which starts as Left.
                if(prop.Value == HorizontalAlignment.Left.ToString())
                {
                    TextAlign = HorizontalAlignment.Left;
                }
                else if (prop.Value == HorizontalAlignment.Center.ToString())
                {
                    TextAlign = HorizontalAlignment.Center;
                }
                else if (prop.Value == HorizontalAlignment.Right.ToString())
                {
                    TextAlign = HorizontalAlignment.Right;
                }
            }
        }
    }
}
