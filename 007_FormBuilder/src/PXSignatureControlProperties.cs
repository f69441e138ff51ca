/*
 * Reads a signature box: the base control properties, then the placement of a custom message and
 * of a signature image, the signature as base64 text, a size mode and a drawn line. SetProperties
 * runs the base pass over all children first, so Location is final before the second loop uses it
 * as the offset for the message and signature locations. Line end points are scaled while read,
 * and are shifted onto the page only after every child has been seen.
 */
using System;
using System.Drawing;
using System.Xml.Linq;

using PdfSharp.Drawing;
using PxUtils;

namespace FormBuilder
{
    public class PXSignatureControlProperties : PXControlProperties
    {
        public int CustomMessageDock { get; set; }
        public XPoint CustomMessageLocation { get; set; }
        public XSize CustomMessageSize { get; set; }
        public string CustomMessageText { get; set; }
        /// <summary>
        /// Stored as the raw integer from the XML, like SignatureSizeMode; no enum mapping happens
        /// here.
        /// </summary>
        public int CustomMessageTextAlign { get; set; }

        public bool IsSignatureRequired { get; set; }

        public Line Line { get; set; }

        /// <summary>
        /// Kept as the base64 text from the XML; it is not decoded here.
        /// </summary>
        public string SigBase64 { get; set; }

        public int SignatureDock { get; set; }
        public XPoint SignatureLocation { get; set; }
        public XSize SignatureSize { get; set; }
        public int SignatureSizeMode { get; set; }

        public override bool SetProperties(double conversionRatio, XElement propElement, XPoint locOffset, int pageOffset)
        {
            bool hasProperties = base.SetProperties(conversionRatio, propElement, locOffset, pageOffset);
            if (propElement.HasElements)
            {
                foreach (var prop in propElement.Elements())
                {
                    // Passing Location with page offset 0 turns the stored positions into page
                    // positions. X 10 at ratio 0.5 with Location.X 100 gives 105. The page offset
                    // is already inside Location, so it is not subtracted again.
                    ReadCustomMessageLocation(prop, Location, 0);
                    ReadCustomMessageSize(prop);
                    ReadCustomMessageTextAlign(prop); 
                    ReadCustomMessageText(prop);
                    ReadSigBase64(prop);
                    ReadSignatureLocation(prop, Location, 0);
                    ReadSignatureSize(prop);
                    ReadSignatureSizeMode(prop);
                    ReadLine(prop);
                }
                // The line points are stored relative to the control, and this shifts them by the
                // truncated Location. A signature without a Line element has no line.
                if (Line != null)
                {
                    Line.Origin = new System.Drawing.Point(Line.Origin.X + (int)this.Location.X, Line.Origin.Y + (int)this.Location.Y);
                    Line.End = new System.Drawing.Point(Line.End.X + (int)this.Location.X, Line.End.Y + (int)this.Location.Y);
                }
            }
            return hasProperties;
        }

        protected void ReadLine(XElement prop)
        {
            if(prop.Name == "Line")
            {
                // Each Line child replaces any earlier line with a fresh one, so only the last
                // Line element counts.
                Line = new Line();
                foreach (var line in prop.Elements())
                {
                    if(line.Name == "Origin")
                    {
                        Point point = new Point();
                        foreach (var loc in line.Elements())
                        {
                            if (loc.Name == "X")
                            {
                                // Scaled and truncated to whole units here; the shift by Location
                                // happens after the loop in SetProperties.
                                point.X = (int)(Convert.ToInt32(loc.Value) * ConversionRatio);
                            }
                            if (loc.Name == "Y")
                            {
                                point.Y = (int)(Convert.ToInt32(loc.Value) * ConversionRatio);
                            }
                        }
                        Line.Origin = point;
                    }
                    else if (line.Name == "End")
                    {
                        Point point = new Point();
                        foreach (var loc in line.Elements())
                        {
                            if (loc.Name == "X")
                            {
                                point.X = (int)(Convert.ToInt32(loc.Value) * ConversionRatio);
                            }
                            if (loc.Name == "Y")
                            {
                                point.Y = (int)(Convert.ToInt32(loc.Value) * ConversionRatio);
                            }
                        }
                        Line.End = point;
                    }
                    else if (line.Name == "Color")
                    {
                        XColor color = ReadColor(line);
                        // Read with the shared ARGB reader, so a missing A makes the line
                        // transparent, and then converted to a GDI colour.
                        Line.Color = color.ToGdiColor();
                    }
                    else if (line.Name == "Thickness")
                    {
                        // The thickness is stored as given, without ConversionRatio.
                        Line.Thickness = Convert.ToInt32(line.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Parses whole-number X and Y, scales them by ConversionRatio and adds the offset, taking
        /// pageOffset off Y.
        /// </summary>
        private void ReadSigLocation(out XPoint location, XElement loc, XPoint locOffset, int pageOffset)
        {
            XPoint point = new XPoint();
            foreach (var prop in loc.Elements())
            {
                if (prop.Name == "X")
                {
                    point.X = (Convert.ToInt32(prop.Value) * ConversionRatio) + locOffset.X;
                }
                if (prop.Name == "Y")
                {
                    point.Y = (Convert.ToInt32(prop.Value) * ConversionRatio) + locOffset.Y - pageOffset;
                }
            }
            location = point;
        }

        protected void ReadCustomMessageLocation(XElement prop, XPoint locOffset, int pageOffset)
        {
            if (prop.Name == "CustomMessageLocation")
            {
                XPoint p;
                ReadSigLocation(out p, prop, locOffset, pageOffset);
                CustomMessageLocation = p;
            }
        }
        protected void ReadCustomMessageSize(XElement prop)
        {
            if(prop.Name == "CustomMessageSize")
            {
                XSize s;
                // Uses the base size reader, so the message size is scaled but not offset.
                ReadSize(out s, prop);
                CustomMessageSize = s;
            }
        }
        protected void ReadCustomMessageText(XElement prop)
        {
            if(prop.Name == "CustomMessageText")
            {
                // Taken as is; an empty element gives an empty string.
                CustomMessageText = prop.Value;
            }
        }
        protected void ReadCustomMessageTextAlign(XElement prop)
        {
            if(prop.Name == "CustomMessageTextAlign")
            {
                // Whole-number text only; anything else throws FormatException.
                CustomMessageTextAlign = Convert.ToInt32(prop.Value);
            }
        }

        protected void ReadSigBase64(XElement prop)
        {
            if(prop.Name == "SigBase64")
            {
                SigBase64 = prop.Value;    
            }
        }

        protected void ReadSignatureLocation(XElement prop, XPoint locOffset, int pageOffset)
        {
            if (prop.Name == "SignatureLocation")
            {
                XPoint p;
                ReadSigLocation(out p, prop, locOffset, pageOffset);
                SignatureLocation = p;
            }
        }

        protected void ReadSignatureSize(XElement prop)
        {
            if (prop.Name == "SignatureSize")
            {
                XSize s;
                // Scaled like the message size and, unlike SignatureLocation, not offset by
                // Location.
                ReadSize(out s, prop);
                SignatureSize = s;
            }
        }

        protected void ReadSignatureSizeMode(XElement prop)
        {
            if(prop.Name == "SignatureSizeMode")
            {
                // Kept as the raw integer from the XML.
                SignatureSizeMode = Convert.ToInt32(prop.Value);
            }
        }
    }
}
