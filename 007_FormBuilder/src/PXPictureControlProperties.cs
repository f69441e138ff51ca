/*
 * Picture-control properties: the image arrives as base64 text, is decoded, and is shrunk to fit
 * the control's padded rectangle while keeping its aspect ratio.
 */
using System;
using System.Xml.Linq;
using System.Drawing;
using System.IO;

using PdfSharp.Drawing;

namespace FormBuilder
{
    public class PXPictureControlProperties : PXControlProperties
    {
        public XImage Image { get; set;}
        public XSize ImageSize { get; set; }

        public override bool SetProperties(double conversionRatio, XElement propElement, XPoint locOffset, int pageOffset)
        {
            // The base pass reads Size and Padding over all children before the image loop, so
            // Rectangle is known wherever the Image child sits.
            bool hasProperties = base.SetProperties(conversionRatio, propElement, locOffset, pageOffset);
            if (propElement.HasElements)
            {
                foreach (var prop in propElement.Elements())
                {
                    ReadImage(prop);
                }
                hasProperties = true;
            }
            return hasProperties;
        }

        protected void ReadImage(XElement prop)
        {
            if(prop.Name == "Image")
            {
                var img =  System.Drawing.Image.FromStream(new MemoryStream(Convert.FromBase64String(prop.Value)));

                double scaleWidth = Rectangle.Width / img.Size.Width;
                double scaleHeight = Rectangle.Height / img.Size.Height;
                // The smaller scale makes the whole image fit. A 400 x 100 image in a 200 x 100
                // rectangle gets 0.5 and becomes 200 x 50; the casts drop any fraction.
                double scale = Math.Min(scaleWidth, scaleHeight);

                int width = (int)(img.Size.Width * scale);
                int height = (int)(img.Size.Height * scale);


                Bitmap resized = new Bitmap(width, height);
                Graphics.FromImage(resized).DrawImage(img, 0, 0, width, height);
                Image = resized.ToXImage();
                ImageSize = new XSize(resized.Width, resized.Height);
            }
        }
    }
}
