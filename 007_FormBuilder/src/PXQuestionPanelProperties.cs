/*
 * Reads the layout of a question panel after the base control properties: an orientation, two
 * split distances and a splitter ratio. The base pass sets ConversionRatio first, so the distances
 * read in the second loop are scaled by it.
 */
using System;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Globalization;

using PdfSharp.Drawing;

namespace FormBuilder
{
    public class PXQuestionPanelProperties : PXControlProperties
    {
        public Orientation Orientation { get; set; }
        public int VSplitDistance { get; set; }
        public int HSplitDistance { get; set; }
        public double SplitterDistanceRatio { get; set; }

        /// <summary>
        /// SetProperties here leaves this untouched.
        /// </summary>
        public PXTextBoxProperties QuestionTextProperties { get; set; }

        public override bool SetProperties(double conversionRatio, XElement propElement, XPoint locOffset, int pageOffset)
        {
            bool hasProperties = base.SetProperties(conversionRatio, propElement, locOffset, pageOffset);
            if (propElement.HasElements)
            {
                foreach (var prop in propElement.Elements())
                {
                    ReadOrientation(prop);
                    ReadHSplitDistance(prop);
                    ReadVSplitDistance(prop);
                    ReadSplitterDistanceRatio(prop);    
                }
                hasProperties = true;
            }
            return hasProperties;
        }

        protected void ReadOrientation(XElement prop)
        {
            if (prop.Name == "Orientation")
            {
                // Only the exact text Vertical gives a vertical panel. Any other value, including
                // a lowercase one, falls back to Horizontal.
                if (prop.Value == Orientation.Vertical.ToString())
                {
                    Orientation = System.Windows.Forms.Orientation.Vertical;
                }
                else
                {
                    Orientation = System.Windows.Forms.Orientation.Horizontal;
                }
            }
        }

        protected void ReadVSplitDistance(XElement prop)
        {
            if (prop.Name == "VSplitDistance")
            {
                // Parsed as a whole number, scaled, then truncated: 201 at ratio 0.75 gives 150.75
                // and is stored as 150.
                VSplitDistance = (int)(Convert.ToInt32(prop.Value) * ConversionRatio);
            }
        }

        protected void ReadHSplitDistance(XElement prop)
        {
            if (prop.Name == "HSplitDistance")
            {
                // Same scaling and truncation as VSplitDistance.
                HSplitDistance = (int)(Convert.ToInt32(prop.Value) * ConversionRatio);
            }
        }

        /// <summary>
        /// A ratio has no unit, so unlike the distances it is not scaled by ConversionRatio.
        /// </summary>
        protected void ReadSplitterDistanceRatio(XElement prop)
        {
            if (prop.Name == "SplitterDistanceRatio")
            {
                // Parsed with the invariant culture, so the decimal separator is a dot whatever
                // the locale.
                SplitterDistanceRatio =  Convert.ToDouble(prop.Value, CultureInfo.InvariantCulture); 
            }
        }
    }
}
