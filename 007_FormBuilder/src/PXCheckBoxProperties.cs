/*
 * Holds the layout and state of a check box read from form XML, and works out how to draw it on a
 * PDF page. SetProperties lets the text-box and base readers run over the element's children
 * first, then reads the ContentAlignment and the checked state. ControlImage paints the control
 * that InitControl returns into a small transparent bitmap. ImageLocation puts that glyph at the
 * left padding, centred vertically, and TextRectangle starts the text just to its right.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using PdfSharp.Drawing;

namespace FormBuilder
{
    public class PXCheckBoxProperties : PXTextBoxProperties
    {
        /// <summary>
        /// Hides the HorizontalAlignment TextAlign of the base class. The base StringFormat and
        /// ReadTextAlign still use the base property, while the StringFormat below reads this one.
        /// </summary>
        public new ContentAlignment TextAlign { get; set; }
        public new XStringFormat StringFormat
        {
            get
            {
                XStringFormat sf = new XStringFormat();
                sf.LineAlignment = XLineAlignment.Center;
                // Only the three Middle values are mapped. Any other value leaves Alignment as a
                // new XStringFormat has it, while the line alignment is always centred.
                if (TextAlign == ContentAlignment.MiddleCenter)
                {
                    sf.Alignment = XStringAlignment.Center;
                }
                else if (TextAlign == ContentAlignment.MiddleLeft)
                {
                    sf.Alignment = XStringAlignment.Near;
                }
                else if (TextAlign == ContentAlignment.MiddleRight)
                {
                    sf.Alignment = XStringAlignment.Far;
                }
                return sf;
            }
        }

        public bool Checked { get; set; }

        /// <summary>
        /// Side of the square glyph bitmap, used both for drawing it and for placing the text after
        /// it.
        /// </summary>
        int imageSize = 12;

        public XPoint ImageLocation
        {
            get
            {
                // The Y offset centres the glyph. For a height of 30, 30 / 2 - 12 / 2 gives 15 - 6
                // = 9, since imageSize / 2 is integer division.
                return new XPoint(Location.X + Padding.Left * ConversionRatio, Location.Y + (Size.Height / 2 - imageSize / 2));
            }
        }
        public XImage ControlImage
        {
            get
            {
                return GetControlImage().ToXImage();
            }
        }
        public XRect TextRectangle
        {
            get
            {
                XPoint xp = ImageLocation;
                // Width and height come from Rectangle, which is the size less padding, and are
                // not shortened by the glyph width.
                return new XRect(xp.X + imageSize, Location.Y + Padding.Top * ConversionRatio, Rectangle.Size.Width, Rectangle.Size.Height);
            }
        }

        /// <summary>
        /// Renders a live WinForms control of imageSize into a bitmap. Pixels matching the
        /// control's back colour are made transparent so the page shows through. A new bitmap is
        /// created on every read of ControlImage, and the control is released once drawn.
        /// </summary>
        Bitmap GetControlImage()
        {
            using (var ctrl = InitControl())
            {
                ctrl.Size = new Size(imageSize, imageSize);
                Bitmap bmp = new Bitmap(imageSize, imageSize);
                ctrl.DrawToBitmap(bmp, new Rectangle(0, 0, imageSize, imageSize));
                bmp.MakeTransparent(ctrl.BackColor);
                return bmp;
            }
        }

        /// <summary>
        /// Virtual so a subclass can change the control that GetControlImage draws; GetControlImage
        /// disposes the returned control once drawn.
        /// </summary>
        public virtual Control InitControl()
        {
            return new CheckBox()
            {
                Checked = Checked,
            };
        }
        public override bool SetProperties(double conversionRatio, XElement propElement, XPoint locOffset, int pageOffset)
        {
            bool hasProperties = base.SetProperties(conversionRatio, propElement, locOffset, pageOffset);
            if (propElement.HasElements)
            {
                foreach (var prop in propElement.Elements())
                {
                    // Every child goes to both readers and each ignores names that are not its
                    // own, so a repeated child overwrites the earlier value.
                    ReadContentAlignment(prop);
                    ReadChecked(prop);
                }
                hasProperties = true;
            }
            return hasProperties;
        }

        protected void ReadContentAlignment(XElement prop)
        {
            if (prop.Name == "TextAlign")
            {
                if (prop.Value == ContentAlignment.MiddleLeft.ToString())
                {
                    TextAlign = ContentAlignment.MiddleLeft;
                }
                else if (prop.Value == ContentAlignment.MiddleCenter.ToString())
                {
                    TextAlign = ContentAlignment.MiddleCenter;
                }
                else if (prop.Value == ContentAlignment.MiddleRight.ToString())
                {
                    TextAlign = ContentAlignment.MiddleRight;
                }
            }
        }
        protected void ReadChecked(XElement prop)
        {
            if (prop.Name == "Checked")
            {
                // Convert.ToBoolean accepts True or False in any letter case and throws
                // FormatException on other text.
                Checked = Convert.ToBoolean(prop.Value);
            }
        }
    }
}
