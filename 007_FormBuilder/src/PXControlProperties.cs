/*
 * Base of the control property classes: it holds the position, size, colours, font, padding,
 * margin and text of one form control. It fills them from an XML element whose children are named
 * after the properties. SetProperties stores the conversion ratio first, because the location and
 * size readers scale by it. It then hands every child to each Read method, which acts only on its
 * own name, so unknown children are skipped and a repeated child overwrites the earlier one.
 * Subclasses override SetProperties, call this version first and then loop over the same children
 * for their own names.
 */
using System;
using System.Xml.Linq;
using System.Globalization;
using System.Drawing;

using PdfSharp.Drawing;
using XFontStyle = PdfSharp.Drawing.XFontStyleEx;

namespace FormBuilder
{
    public class PXControlProperties : IPXControlProperties
    {
        public double ConversionRatio { get; set; }

        public XPoint Location { get; set; }
        public XSize Size { get; set; }
        /// <summary>
        /// Keeps Location and shrinks the size by the padding sums. Size 100 x 40 with Padding All
        /// 5 gives a 90 x 30 rectangle at the same corner. The padding is subtracted as stored,
        /// without ConversionRatio.
        /// </summary>
        public XRect Rectangle 
        { 
            get 
            { 
                XSize size = new XSize();
                size.Width = Size.Width - Padding.Horizontal;
                size.Height = Size.Height - Padding.Vertical;

                return new XRect(Location, size);
            } 
        }
        
        public XColor BackColor { get; set; }
        public XColor ForeColor { get; set; }
        public XFont Font { get; set; }

        public System.Windows.Forms.Padding Margin { get; set; }
        public System.Windows.Forms.Padding Padding { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// PDFsharp finds the fonts through the resolver, set before the first XFont.
        /// </summary>
        static PXControlProperties()
        {
            FontResolver.Register();
        }

        public PXControlProperties()
        {
            // Defaults for a control whose XML has no Font or colour children.
            Font = new XFont(FontFamily.GenericSansSerif.Name, 12);
            ForeColor = XColors.Black;
            BackColor = XColors.White;
        }

        public virtual bool SetProperties(double conversionRatio, XElement propElement, XPoint locOffset, int pageOffset)
        {
            ConversionRatio = conversionRatio;
            // Becomes true when the element has any children, even if none of them carries a known
            // name.
            bool hasProperties = false;
            if (propElement.HasElements)
            {
                foreach (var prop in propElement.Elements())
                {
                    ReadLocation(prop, locOffset, pageOffset);
                    ReadSize(prop);
                    ReadForeColor(prop);
                    ReadBackColor(prop);
                    ReadFont(prop);
                    ReadPadding(prop);
                    ReadMargin(prop);
                    ReadText(prop);
                }
                hasProperties = true;
            }
            return hasProperties;    
        }

        protected void ReadText(XElement text)
        {
            if(text.Name == "Text")
            {
                Text = text.Value;
            }
        }

        /// <summary>
        /// Replaces Location only when a Location child is present; otherwise the earlier value
        /// stays.
        /// </summary>
        protected void ReadLocation(XElement loc, XPoint locOffset, int pageOffset)
        {
            if(loc.Name == "Location")
            {
                XPoint point = Location;
                ReadLocation(out point, loc, locOffset, pageOffset);
                Location = point;
            }    
        }

        protected void ReadLocation(out XPoint location, XElement loc, XPoint locOffset, int pageOffset)
        {
            XPoint point = new XPoint();
            foreach (var prop in loc.Elements())
            {
                if (prop.Name == "X")
                {
                    // X and Y are parsed as whole numbers, so text like 10.5 throws
                    // FormatException. A missing X or Y leaves just the offset in that coordinate.
                    point.X = Convert.ToInt32(prop.Value) * ConversionRatio + locOffset.X;
                }
                if (prop.Name == "Y")
                {
                    // Worked Y: a stored 1000 with ratio 0.75, offset 20 and page offset 700 gives
                    // 750 + 20 - 700 = 70, so pageOffset moves the point up into the current page.
                    point.Y = Convert.ToInt32(prop.Value) * ConversionRatio + locOffset.Y - pageOffset;
                }
            }
            location = point;
        }

        protected void ReadSize(XElement size)
        {
            if(size.Name == "Size")
            {
                XSize s;
                ReadSize(out s, size);
                Size = s;
            }
        }

        protected void ReadSize(out XSize s, XElement size)
        {
            XSize xsize = new XSize();
            foreach (var prop in size.Elements())
            {
                if(prop.Name == "Width")
                {
                    // The invariant culture keeps a dot as the decimal separator whatever the
                    // machine locale. Sizes are scaled but get no offset, and a missing Width or
                    // Height stays 0.
                    xsize.Width = Convert.ToDouble(prop.Value, CultureInfo.InvariantCulture) * ConversionRatio;
                }
                if(prop.Name == "Height")
                {
                    xsize.Height = Convert.ToDouble(prop.Value, CultureInfo.InvariantCulture) * ConversionRatio;
                }
            }
            s = xsize;
        }

        protected void ReadForeColor(XElement color)
        {
            if(color.Name == "ForeColor")
            {
                ForeColor = ReadColor(color);
            }
        }

        protected void ReadBackColor(XElement color)
        {
            if(color.Name == "BackColor")
            {
                BackColor = ReadColor(color);
            }
        }

        protected XColor ReadColor(XElement color)
        {
            // A missing component stays 0, so a colour without an A child comes out fully
            // transparent.
            int alpha = 0;
            int red = 0;
            int green = 0;
            int blue = 0;
            foreach (var prop in color.Elements())
            {
                if (prop.Name == "A")
                {
                    alpha = Convert.ToInt32(prop.Value);
                }
                if (prop.Name == "R")
                {
                    red = Convert.ToInt32(prop.Value);
                }
                if (prop.Name == "G")
                {
                    green = Convert.ToInt32(prop.Value);
                }
                if (prop.Name == "B")
                {
                    blue = Convert.ToInt32(prop.Value);
                }
            }
            return XColor.FromArgb(alpha, red, green, blue);
        }

        protected void ReadFont(XElement font)
        {
            if (font.Name == "Font")
            {
                bool bold = false;
                bool italic = false;
                bool strikeout = false;
                bool underline = false;
                // Fallbacks used only for children that a Font element lacks. They differ from the
                // sans-serif default set in the constructor.
                string name = "Times";
                double size = 12;
                XFontStyle style = XFontStyle.Regular;
                foreach (var prop in font.Elements())
                {
                    if (prop.Name == "Name")
                    {
                        name = prop.Value;
                    }
                    if (prop.Name == "Size")
                    {
                        // The font size is taken as stored and is not multiplied by
                        // ConversionRatio.
                        size = Convert.ToDouble(prop.Value, CultureInfo.InvariantCulture) ;
                    }
                    if (prop.Name == "Bold")
                    {
                        bold = Convert.ToBoolean(prop.Value);
                    }
                    if (prop.Name == "Italic")
                    {
                        italic = Convert.ToBoolean(prop.Value);
                    }
                    if (prop.Name == "Strikeout")
                    {
                        strikeout = Convert.ToBoolean(prop.Value);
                    }
                    if (prop.Name == "Underline")
                    {
                        underline = Convert.ToBoolean(prop.Value);
                    }
                }
                // Each true flag is ORed into the style, so Bold and Italic together give a bold
                // italic font.
                if (bold)
                {
                    style |= XFontStyle.Bold;
                }
                if (italic)
                {
                    style |= XFontStyle.Italic;
                }
                if (strikeout)
                {
                    style |= XFontStyle.Strikeout;
                }
                if (underline)
                {
                    style |= XFontStyle.Underline;
                }

                Font = new XFont(name, size, style);
            }
        }

        protected void ReadPadding(XElement padding)
        {
            if(padding.Name == "Padding")
            {
                Padding = ReadPaddingStruct(padding);
            }
        }

        protected void ReadMargin(XElement padding)
        {
            if(padding.Name == "Margin")
            {
                Margin = ReadPaddingStruct(padding);
            }
        }

        System.Windows.Forms.Padding ReadPaddingStruct(XElement padding)
        {
            // Children are applied in document order. All sets four sides, so a side given after
            // All overrides just that side, while an All given later overwrites sides read before
            // it. No value is scaled.
            var b = new System.Windows.Forms.Padding();
            foreach (var prop in padding.Elements())
            {
                if (prop.Name == "All")
                {
                    b.All = Convert.ToInt32(prop.Value);
                }
                if (prop.Name == "Bottom")
                {
                    b.Bottom = Convert.ToInt32(prop.Value);
                }
                if (prop.Name == "Left")
                {
                    b.Left = Convert.ToInt32(prop.Value);
                }
                if (prop.Name == "Right")
                {
                    b.Right = Convert.ToInt32(prop.Value);
                }
                if (prop.Name == "Top")
                {
                    b.Top = Convert.ToInt32(prop.Value);
                }
            }
            return b;
        }
    }
}
