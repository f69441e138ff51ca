/*
 * Maps a form element's name to a new properties object of the matching kind, which callers then
 * fill through SetProperties. Several names share one class: QuestionText reuses the text box
 * properties, PXRootPanel, PXLabel, PXTitlePanel and PXDateDisplayPanel use plain
 * PXControlProperties, and PXPicturePanel uses the picture control properties.
 */
using PdfSharp.Drawing;
using System.Windows.Forms;

namespace FormBuilder
{
    public class PXControlPropertiesFactory
    {
        public static IPXControlProperties GetPXControlProperties(string controlName)
        {
            IPXControlProperties properties = null;

            if (controlName == "PXQuestionPanel")
            {
                properties = new PXQuestionPanelProperties();
            }
            else if (controlName == "PXTextBox" || controlName == "QuestionText")
            {
                properties = new PXTextBoxProperties();
            }
            else if (controlName == "PXCheckBox")
            {
                properties = new PXCheckBoxProperties();
            }
            else if (controlName == "PXRadioButton")
            {
                properties = new PXRadioButtonProperties();
            }
            else if (controlName == "PXPictureControl")
            {
                properties = new PXPictureControlProperties();
            }
            else if (controlName == "PXDateControl")
            {
                properties = new PXDateControlProperties();
            }
            else if (controlName == "PXSignatureControl")
            {
                properties = new PXSignatureControlProperties();
            }
            else if (controlName == "PXRootPanel" || controlName == "PXLabel" || controlName == "PXTitlePanel" || controlName == "PXDateDisplayPanel")
            {
                properties = new PXControlProperties();
            }
            else if (controlName == "PXPicturePanel")
            {
                properties = new PXPictureControlProperties();
            }
            

            // Any other name, PXPageBreak included, yields null. Matching is exact and
            // case-sensitive, and callers skip property handling when they get null.
            return properties;
        }
    }
}
