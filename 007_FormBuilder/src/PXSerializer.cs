using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

namespace FormBuilder
{
    /// <summary>
    /// Writes and reads a field in the form XML that XmlToPDF renders:
    /// &lt;TypeName&gt;&lt;Properties&gt;...&lt;/Properties&gt;&lt;Controls&gt;...&lt;/Controls&gt;&lt;/TypeName&gt;.
    /// The properties are the layout ones every field has, then the public read-write properties
    /// the field's own type declares (unless its ShouldSerialize method says no). A point, size,
    /// colour, font or padding is written as its parts; an image as base64 PNG; anything else
    /// as its invariant text.
    /// </summary>
    public class PXSerializer
    {
        static readonly string[] LayoutProperties = { "Location", "Size", "BackColor", "ForeColor", "Font", "Padding", "Margin", "Text" };

        public void WriteXml(XmlWriter writer, Control control)
        {
            writer.WriteStartElement(control.GetType().Name);
            writer.WriteStartElement("Properties");
            foreach (PropertyInfo property in Properties(control))
            {
                object value = property.GetValue(control, null);
                if (value != null)
                    Write(property.Name, value).WriteTo(writer);
            }
            writer.WriteEndElement();
            writer.WriteStartElement("Controls");
            foreach (PXBaseControl child in control.Controls.OfType<PXBaseControl>())
                child.WriteXml(writer);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the element at the reader into the control; fields in its Controls are made and
        /// added to it.
        /// </summary>
        public void ReadXml(XmlReader reader, Control control)
        {
            reader.MoveToContent();
            XElement element = (XElement)XNode.ReadFrom(reader);
            foreach (XElement property in element.Element("Properties").Elements())
            {
                PropertyInfo info = control.GetType().GetProperty(property.Name.LocalName);
                if (info != null && info.CanWrite)
                    info.SetValue(control, Read(info.PropertyType, property), null);
            }
            foreach (XElement child in element.Element("Controls").Elements())
            {
                PXBaseControl field = (PXBaseControl)Activator.CreateInstance(GetType().Assembly.GetType("FormBuilder." + child.Name.LocalName, true));
                field.ReadXml(child.CreateReader());
                control.Controls.Add(field);
            }
        }

        static IEnumerable<PropertyInfo> Properties(Control control)
        {
            Type type = control.GetType();
            foreach (string name in LayoutProperties)
                yield return type.GetProperty(name);
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                MethodInfo should = type.GetMethod("ShouldSerialize" + property.Name, Type.EmptyTypes);
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0
                    && (should == null || (bool)should.Invoke(control, null)))
                    yield return property;
            }
        }

        static XElement Write(string name, object value)
        {
            if (value is Point)
            {
                Point p = (Point)value;
                return new XElement(name, new XElement("X", p.X), new XElement("Y", p.Y));
            }
            if (value is Size)
            {
                Size s = (Size)value;
                return new XElement(name, new XElement("Width", s.Width), new XElement("Height", s.Height));
            }
            if (value is Color)
            {
                Color c = (Color)value;
                return new XElement(name, new XElement("A", c.A), new XElement("R", c.R), new XElement("G", c.G), new XElement("B", c.B));
            }
            if (value is Font)
            {
                Font f = (Font)value;
                return new XElement(name, new XElement("Name", f.Name), new XElement("Size", f.SizeInPoints.ToString(CultureInfo.InvariantCulture)),
                    new XElement("Bold", f.Bold), new XElement("Italic", f.Italic), new XElement("Strikeout", f.Strikeout), new XElement("Underline", f.Underline));
            }
            if (value is Padding)
            {
                Padding p = (Padding)value;
                return new XElement(name, new XElement("All", p.All), new XElement("Bottom", p.Bottom), new XElement("Left", p.Left),
                    new XElement("Right", p.Right), new XElement("Top", p.Top));
            }
            if (value is Image)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    ((Image)value).Save(stream, ImageFormat.Png);
                    return new XElement(name, Convert.ToBase64String(stream.ToArray()));
                }
            }
            return new XElement(name, TypeDescriptor.GetConverter(value).ConvertToInvariantString(value));
        }

        static object Read(Type type, XElement e)
        {
            Func<string, int> part = child => Convert.ToInt32(e.Element(child).Value);
            if (type == typeof(Point))
                return new Point(part("X"), part("Y"));
            if (type == typeof(Size))
                return new Size(part("Width"), part("Height"));
            if (type == typeof(Color))
                return Color.FromArgb(part("A"), part("R"), part("G"), part("B"));
            if (type == typeof(Font))
            {
                FontStyle style = FontStyle.Regular;
                foreach (FontStyle flag in new[] { FontStyle.Bold, FontStyle.Italic, FontStyle.Strikeout, FontStyle.Underline })
                    if (Convert.ToBoolean(e.Element(flag.ToString()).Value))
                        style |= flag;
                return new Font(e.Element("Name").Value, Convert.ToSingle(e.Element("Size").Value, CultureInfo.InvariantCulture), style);
            }
            if (type == typeof(Padding))
                return new Padding(part("Left"), part("Top"), part("Right"), part("Bottom"));
            if (type == typeof(Image))
                return Image.FromStream(new MemoryStream(Convert.FromBase64String(e.Value)));
            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(e.Value);
        }
    }
}
