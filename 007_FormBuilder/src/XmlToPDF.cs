/*
 * Renders a form description, an XML tree rooted at PXRootPanel, into a PDF with PdfSharp and
 * saves it. CreatePDF reads the root's properties, opens the first page filled with the root's
 * back colour, derives the scale from page width and form width, and hands the root to
 * ControlToPDF. ControlToPDF builds each element's properties via PXControlPropertiesFactory,
 * moves to a new page when the control would overflow, and dispatches on the element name to a
 * drawing method. Container methods call HandleControls, which visits the Controls children in
 * ascending Y order and feeds each back into ControlToPDF. The current page index and the page
 * offset are passed by ref through the whole recursion, so a page added for one control shifts
 * every control drawn after it.
 */
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Pdf;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace FormBuilder
{
    public class XmlToPDF
    {
        #region Private Members
        /// <summary>
        /// Holds the form parsed by the latest CreatePDF call.
        /// </summary>
        private XDocument xmlForm;
        /// <summary>
        /// One document per instance, created in the constructor; every page NewPDFPage adds is
        /// appended to it, so a second CreatePDF call on the same instance continues after the
        /// pages of the first.
        /// </summary>
        private PdfDocument pdf;
        /// <summary>
        /// Back colour of the root panel, reused to fill every page added later by page breaks or
        /// overflow.
        /// </summary>
        private XColor pageBackground;
        #endregion
        #region Public Members

        /// <summary>
        /// Target path; when empty, CreatePDF asks for one with a save dialog and opens the saved
        /// file afterwards.
        /// </summary>
        public string fileName = string.Empty;
        /// <summary>
        /// Scale from form units to PDF points. Its value on entry only affects the root's first
        /// SetProperties call; CreatePDF then overwrites it, and PageBreakToPDF reads this field
        /// rather than a parameter.
        /// </summary>
        public double conversionRatio = 1.0;
        #endregion

        public XmlToPDF()
        {
            pdf = new PdfDocument();
        }

        /// <summary>
        /// Returns false when no path is chosen or saving fails; errors from parsing and rendering
        /// are not caught here and reach the caller.
        /// </summary>
        public bool CreatePDF(string xml)
        {
            this.xmlForm = XDocument.Parse(xml);
            // The root must be a PXRootPanel element without a namespace; otherwise root is null
            // and the next member access throws.
            XElement root = xmlForm.Element("PXRootPanel");


            PXControlProperties rootprops = new PXControlProperties();
            XElement rootpropselement = root.Element("Properties");

            XPoint locoffset = new XPoint();
            int pageOffset = 0;

            // The root is read with the incoming ratio and zero offsets, only to learn its back
            // colour and width before the real scale is known.
            rootprops.SetProperties(this.conversionRatio, rootpropselement, locoffset, pageOffset);


            this.pageBackground = rootprops.BackColor;
            NewPDFPage(pdf, this.pageBackground);
            // Scale = page width / root rectangle width; the *100 and /100 cancel out. For example
            // a 612 pt page and an 816-unit-wide root give 0.75.
            this.conversionRatio = (pdf.Pages[0].Width * 100) / rootprops.Rectangle.Width/ 100;


            // Rendering starts on the page just added, which is the last page of the document.
            int page = pdf.PageCount - 1;

            // locoffset is still (0,0) and pageOffset still 0 here; the recursion advances page
            // and pageOffset from this point.
            ControlToPDF(root, pdf, ref page, ref pageOffset, locoffset, this.conversionRatio);

            string path = string.Empty;

            if (string.IsNullOrEmpty(fileName))
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();

                saveFileDialog.InitialDirectory = Directory.GetCurrentDirectory();
                saveFileDialog.Filter = "PDF|*.PDF";
                saveFileDialog.RestoreDirectory = true;
                // Cancelling the dialog leaves FileName empty, which the check below turns into a
                // false result.
                saveFileDialog.ShowDialog();
                path = saveFileDialog.FileName;
            }
            else
            {
                path = fileName;
            }

            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            try
            {
                pdf.Save(path);

                if (string.IsNullOrEmpty(fileName))
                {
                    // Only a file chosen through the dialog is opened afterwards, via xdg-open
                    // with the path in quotes; a preset fileName is saved without opening it.
                    Process.Start(new ProcessStartInfo("xdg-open", "\"" + path + "\"") { UseShellExecute = false });
                }
            }
            catch (Exception ex)
            {
                // Save or launch failures are shown in a message box instead of being thrown.
                MessageBox.Show(ex.Message, ex.Source);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Appends a page and paints its whole area with the given colour, so controls drawn later
        /// sit on top of the background.
        /// </summary>
        private void NewPDFPage(PdfDocument pdf, XColor background)
        {
            PdfPage pdfPage = pdf.AddPage();

            try
            {
                using (XGraphics graph = XGraphics.FromPdfPage(pdfPage))
                {
                    XGraphicsState state = graph.Save();

                    XRect pageSize = new XRect(0, 0, pdfPage.Width, pdfPage.Height);

                    XSolidBrush bb = new XSolidBrush(background);

                    graph.DrawRectangle(bb, pageSize);

                    graph.Restore(state);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in NewPDFPage(XColor background)", ex);
            }
        }

        /// <summary>
        /// Draws the panel's background, then its QuestionText child, then lays out its Controls
        /// children beside or below the question depending on the orientation.
        /// </summary>
        private void QuestionPanelToPDF(IPXControlProperties props, XElement control, PdfDocument pdf, ref int page, ref int pageOffset, XPoint locOffset, double conversionRatio)
        {
            try
            {
                PXQuestionPanelProperties pxProperties = props as PXQuestionPanelProperties;

                // A QuestionText child is required; without it the next line throws and the error
                // is wrapped below.
                XElement questionText = control.Element("QuestionText");

                // The factory maps QuestionText to PXTextBoxProperties, which is what lets this
                // cast hold.
                PXTextBoxProperties pxQuestionTextProperties = (PXTextBoxProperties)PXControlPropertiesFactory.GetPXControlProperties(questionText.Name.LocalName);

                // The question text is offset by the panel's location plus its left and top
                // padding, with the page offset added to Y.
                XPoint questionTextPadding = new XPoint(pxProperties.Location.X + pxProperties.Padding.Left, pxProperties.Location.Y + pxProperties.Padding.Top + pageOffset);

                pxQuestionTextProperties.SetProperties(conversionRatio, questionText.Element("Properties"), questionTextPadding, pageOffset);

                using (XGraphics graphics = XGraphics.FromPdfPage(pdf.Pages[page]))
                {
                    XGraphicsState gState = graphics.Save();
                    XSolidBrush bb = new XSolidBrush(pxProperties.BackColor);

                    graphics.DrawRectangle(bb, pxProperties.Rectangle);

                    if (!string.IsNullOrEmpty(pxQuestionTextProperties.Text))
                    {
                        // A question text without its own font takes the panel's font.
                        if (pxQuestionTextProperties.Font == null)
                        {
                            pxQuestionTextProperties.Font = pxProperties.Font;
                        }

                        XTextFormatter tfq = new XTextFormatter(graphics);

                        XSize questionStringSize = graphics.MeasureString(pxQuestionTextProperties.Text, pxQuestionTextProperties.Font);

                        tfq.Alignment = XParagraphAlignment.Center;

                        // Text wider than its rectangle is wrapped by XTextFormatter from the
                        // top-left corner; text that fits is drawn on one line with the control's
                        // own StringFormat. The centre alignment set above only affects the
                        // wrapped branch.
                        if (pxQuestionTextProperties.Rectangle.Width < questionStringSize.Width)
                        {
                            tfq.DrawString(pxQuestionTextProperties.Text, pxQuestionTextProperties.Font, new XSolidBrush(pxQuestionTextProperties.ForeColor), pxQuestionTextProperties.Rectangle, PdfSharp.Drawing.XStringFormats.TopLeft);
                        }
                        else
                        {
                            graphics.DrawString(pxQuestionTextProperties.Text, pxQuestionTextProperties.Font, new XSolidBrush(pxQuestionTextProperties.ForeColor), pxQuestionTextProperties.Rectangle, pxQuestionTextProperties.StringFormat);
                        }
                    }

                    graphics.Restore(gState);
                }

                // Children start from the question text's origin moved past the split: right by
                // VSplitDistance plus left padding when vertical, down by HSplitDistance plus top
                // padding when horizontal. Example: panel X 10, left padding 5 and VSplitDistance
                // 200 give 10 + 5 + 200 + 5 = 220.
                if (pxProperties.Orientation == Orientation.Vertical)
                {
                    questionTextPadding.X += pxProperties.VSplitDistance + pxProperties.Padding.Left;
                }
                else if (pxProperties.Orientation == Orientation.Horizontal)
                {
                    questionTextPadding.Y += pxProperties.HSplitDistance + pxProperties.Padding.Top;
                }

                HandleControls(control, ref page, ref pageOffset, questionTextPadding, conversionRatio);
            }
            catch(Exception ex)
            {
                throw new Exception("Exception in QuestionPanelToPDF", ex);
            }
        }

        /// <summary>
        /// Starts a new page and replaces pageOffset, rather than adding to it, with the break's
        /// scaled bottom edge.
        /// </summary>
        private void PageBreakToPDF(XElement control, PdfDocument pdf, ref int page, ref int pageOffset, XPoint locOffset)
        {
            try
            {
                // Location/Y and Size/Height are read as integers; a missing element makes First()
                // throw and a non-integer value makes Convert.ToInt32 throw, both wrapped below.
                var locy = control.Elements("Properties").First().Elements("Location").Elements("Y");
                var height = control.Elements("Properties").First().Elements("Size").Elements("Height");
                // Uses the conversionRatio field, not a parameter. Example: Y 1000, Height 20 and
                // ratio 0.75 give (1000 + 20) * 0.75 = 765, truncated to int.
                pageOffset = (int)((Convert.ToInt32(locy.First().Value) + Convert.ToInt32(height.First().Value)) * conversionRatio);

                NewPDFPage(pdf, this.pageBackground);
                page += 1;
            }
            catch(Exception ex)
            {
                throw new Exception("PageBreak is broken...", ex);
            }
        }

        /// <summary>
        /// Draws a background rectangle and then the text over it.
        /// </summary>
        private void TextBoxToPDF(IPXControlProperties props, XElement control, PdfDocument pdf, ref int page, ref int pageOffset, XPoint locOffset, double conversionRatio)
        {
            try
            {
                PXTextBoxProperties pxProperties = props as PXTextBoxProperties;

                using (XGraphics graphics = XGraphics.FromPdfPage(pdf.Pages[page]))
                {
                    XGraphicsState gState = graphics.Save();
                    XSolidBrush bb = new XSolidBrush(pxProperties.BackColor);

                    graphics.DrawRectangle(bb, pxProperties.Rectangle);

                    XTextFormatter tfq = new XTextFormatter(graphics);

                    XSize questionStringSize = graphics.MeasureString(pxProperties.Text, pxProperties.Font);

                    tfq.Alignment = XParagraphAlignment.Center;

                    // Text with a newline or wider than the rectangle goes through XTextFormatter,
                    // anchored top-left with centre alignment; otherwise one line is drawn with
                    // the control's StringFormat.
                    if (pxProperties.Text.Contains('\n') || pxProperties.Rectangle.Width < questionStringSize.Width)
                    {
                        tfq.DrawString(pxProperties.Text, pxProperties.Font, new XSolidBrush(pxProperties.ForeColor), pxProperties.Rectangle, XStringFormats.TopLeft);
                    }
                    else
                    {
                        graphics.DrawString(pxProperties.Text, pxProperties.Font, new XSolidBrush(pxProperties.ForeColor), pxProperties.Rectangle, pxProperties.StringFormat);
                    }
                    
                    graphics.Restore(gState);
                }
            }
            catch(Exception ex)
            {
                throw new Exception("Exception TextBoxToPDF", ex);
            }
        }

        /// <summary>
        /// Draws the date text on one line over its background, with no wrapping branch.
        /// </summary>
        private void DateToPDF(IPXControlProperties props, XElement control, PdfDocument pdf, ref int page, ref int pageOffset, XPoint locOffset, double conversionRatio)
        {
            try
            {
                PXDateControlProperties pxProperties = props as PXDateControlProperties;

                using (XGraphics graphics = XGraphics.FromPdfPage(pdf.Pages[page]))
                {
                    XGraphicsState gState = graphics.Save();
                    XSolidBrush bb = new XSolidBrush(pxProperties.BackColor);

                    graphics.DrawRectangle(bb, pxProperties.Rectangle);

                    graphics.DrawString(pxProperties.Text, pxProperties.Font, new XSolidBrush(pxProperties.ForeColor), pxProperties.Rectangle, pxProperties.StringFormat);

                    graphics.Restore(gState);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception TextBoxToPDF", ex);
            }
        }

        /// <summary>
        /// Counts the lines s_text needs when words are wrapped at spaces to fit d_width_container
        /// in the given font. Example: for "aa bb cc" where "aa bb" fits and "aa bb cc" does not,
        /// "aa" and "aa bb" fit and move the last space to 5; the final segment "aa bb cc"
        /// overflows, so the count becomes 2.
        /// </summary>
        private int GetNumLines(XGraphics x_gfx_container, string s_text, XFont x_font_container, Double d_width_container)
        {
           
            int i_num_text_lines = 1; // Minimum 1 line

            int i_last_break_at_position = 0;
            // Start of the line being measured; each segment runs from here to the next space, or
            // to the end of the text.
            int i_position = 0;
            string s_subtext;

            int i_space_position;
            int i_last_space_position = 0;

            i_space_position = s_text.IndexOf(" ", i_position);

            while (true)
            { // Iterate through all spaces

                // Get next word (sub text)
                if (i_space_position == -1)
                {
                    s_subtext = s_text.Substring(i_position);
                }
                else
                {
                    s_subtext = s_text.Substring(i_position, i_space_position - i_position);
                }

                // Check size of sub text
                if (x_gfx_container.MeasureString(s_subtext, x_font_container).Width > d_width_container)
                {
                    i_position = i_last_space_position + 1;
                    i_num_text_lines++;
                }
                else
                {
                    i_last_space_position = i_space_position;
                }

                // Exit after processing last sub text
                if (i_space_position == -1)
                {
                    break;
                }

                // Next word
                i_space_position = s_text.IndexOf(" ", i_last_space_position + 1);
            }

            return i_num_text_lines;
        }

        /// <summary>
        /// Draws the label text, vertically centred when it has to wrap, then the control image; no
        /// background is filled.
        /// </summary>
        private void CheckBoxToPDF(IPXControlProperties props, XElement control, PdfDocument pdf, ref int page, ref int pageOffset, XPoint locOffset, double conversionRatio)
        {
            try
            {
                PXCheckBoxProperties pxProperties = props as PXCheckBoxProperties;

                using (XGraphics graphics = XGraphics.FromPdfPage(pdf.Pages[page]))
                {
                    XGraphicsState gState = graphics.Save();

                    XSize stringSize = graphics.MeasureString(pxProperties.Text, pxProperties.Font);

                    // Wrapping is used for text with a newline or wider than TextRectangle;
                    // otherwise the text goes on one line with the control's StringFormat.
                    if (pxProperties.Text.Contains('\n') || pxProperties.TextRectangle.Width < stringSize.Width)
                    {
                        XTextFormatterEx xtfq = new XTextFormatterEx(graphics);
                        
                        xtfq.Alignment = XParagraphAlignment.Center;

                        int fittedCharCount = 0; double height = 0;

                        // PrepareDrawString lays the text out in TextRectangle and reports the
                        // height it needs in height; fittedCharCount is not used afterwards.
                        xtfq.PrepareDrawString(pxProperties.Text, pxProperties.Font, pxProperties.TextRectangle, out fittedCharCount, out height);

                        XRect textSize = new XRect();

                        // The box height is the smaller of the whole single lines that fit in
                        // TextRectangle and the needed height, and the box is centred vertically.
                        // Example: line height 10, rectangle height 35 and needed height 20 give
                        // min(3 * 10, 20) = 20, placed at Top + 17.5 - 10 = Top + 7.5.
                        textSize.Height = Math.Min(stringSize.Height * (int)Math.Floor(pxProperties.TextRectangle.Height / stringSize.Height), height);
                        textSize.Width = pxProperties.TextRectangle.Width;
                        textSize.Location = new PdfSharp.Drawing.XPoint(pxProperties.TextRectangle.Left, pxProperties.TextRectangle.Top + pxProperties.TextRectangle.Height / 2 - textSize.Height / 2);
                        // The centred box replaces the layout rectangle before the prepared text
                        // is drawn.
                        xtfq.LayoutRectangle = textSize;

                        xtfq.DrawString(new XSolidBrush(pxProperties.ForeColor));
                    }
                    else
                    {
                        graphics.DrawString(pxProperties.Text, pxProperties.Font, new XSolidBrush(pxProperties.ForeColor), pxProperties.TextRectangle, pxProperties.StringFormat);
                    }

                    // The image is drawn after the text, so it covers any text it overlaps.
                    graphics.DrawImage(pxProperties.ControlImage, pxProperties.ImageLocation);

                    graphics.Restore(gState);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception TextBoxToPDF", ex);
            }
        }

        /// <summary>
        /// Same steps as CheckBoxToPDF for PXRadioButtonProperties: wrapped text centred vertically
        /// in TextRectangle, one-line text otherwise, then ControlImage at ImageLocation.
        /// </summary>
        private void RadioButtonToPDF(IPXControlProperties props, XElement control, PdfDocument pdf, ref int page, ref int pageOffset, XPoint locOffset, double conversionRatio)
        {
            try
            {
                PXRadioButtonProperties pxProperties = props as PXRadioButtonProperties;

                using (XGraphics graphics = XGraphics.FromPdfPage(pdf.Pages[page]))
                {
                    XGraphicsState gState = graphics.Save();

                    XSize stringSize = graphics.MeasureString(pxProperties.Text, pxProperties.Font);

                    if (pxProperties.Text.Contains('\n') || pxProperties.TextRectangle.Width < stringSize.Width)
                    {
                        XTextFormatterEx xtfq = new XTextFormatterEx(graphics);

                        xtfq.Alignment = XParagraphAlignment.Center;

                        int fittedCharCount = 0; double height = 0;

                        xtfq.PrepareDrawString(pxProperties.Text, pxProperties.Font, pxProperties.TextRectangle, out fittedCharCount, out height);

                        XRect textSize = new XRect();

                        textSize.Height = Math.Min(stringSize.Height * (int)Math.Floor(pxProperties.TextRectangle.Height / stringSize.Height), height);
                        textSize.Width = pxProperties.TextRectangle.Width;
                        textSize.Location = new PdfSharp.Drawing.XPoint(pxProperties.TextRectangle.Left, pxProperties.TextRectangle.Top + pxProperties.TextRectangle.Height / 2 - textSize.Height / 2);
                        xtfq.LayoutRectangle = textSize;

                        xtfq.DrawString(new XSolidBrush(pxProperties.ForeColor));
                    }
                    else
                    {
                        graphics.DrawString(pxProperties.Text, pxProperties.Font, new XSolidBrush(pxProperties.ForeColor), pxProperties.TextRectangle, pxProperties.StringFormat);
                    }

                    graphics.DrawImage(pxProperties.ControlImage, pxProperties.ImageLocation);

                    graphics.Restore(gState);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception TextBoxToPDF", ex);
            }
        }

        /// <summary>
        /// Draws the image scaled to ImageSize at the control's location; with no image nothing is
        /// drawn, not even a background.
        /// </summary>
        private void PictureControlToPDF(IPXControlProperties props, XElement control, PdfDocument pdf, ref int page, ref int pageOffset, XPoint locOffset, double conversionRatio)
        {
            try
            {
                PXPictureControlProperties pxProperties = props as PXPictureControlProperties;

                if (pxProperties.Image != null)
                {
                    using (XGraphics graphics = XGraphics.FromPdfPage(pdf.Pages[page]))
                    {
                        XGraphicsState gState = graphics.Save();

                        graphics.DrawImage(pxProperties.Image, pxProperties.Location.X, pxProperties.Location.Y, pxProperties.ImageSize.Width, pxProperties.ImageSize.Height);

                        graphics.Restore(gState);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in PictureControlToPDF", ex);
            }
        }

        /// <summary>
        /// Draws the background, the decoded signature image, the optional line and the custom
        /// message in that order, so later parts cover earlier ones.
        /// </summary>
        private void SignatureControlToPDF(IPXControlProperties props, XElement control, PdfDocument pdf, ref int page, ref int pageOffset, XPoint locOffset, double conversionRatio)
        {
            try
            {
                PXSignatureControlProperties pxProperties = props as PXSignatureControlProperties;

                using (XGraphics graphics = XGraphics.FromPdfPage(pdf.Pages[page]))
                {
                    XGraphicsState gState = graphics.Save();
                    XSolidBrush bgColor = new XSolidBrush(pxProperties.BackColor);
                    XSolidBrush foreColor = new XSolidBrush(pxProperties.ForeColor);

                    graphics.DrawRectangle(bgColor, pxProperties.Rectangle);

                    // SigBase64 holds an encoded image that is decoded into a Bitmap, converted
                    // and scaled into SignatureSize at SignatureLocation; invalid Base64 or image
                    // data throws and is wrapped below.
                    if (pxProperties.SigBase64 != null)
                    {
                        using (Bitmap image = new Bitmap(new MemoryStream(Convert.FromBase64String(pxProperties.SigBase64))))
                        {
                            graphics.DrawImage(image.ToXImage(), pxProperties.SignatureLocation.X, pxProperties.SignatureLocation.Y, pxProperties.SignatureSize.Width, pxProperties.SignatureSize.Height);
                        }
                    }

                    // A signature without a line draws none.
                    if (pxProperties.Line != null)
                    {
                        // The line colour is copied channel by channel, alpha included, into an
                        // XColor.
                        XColor lineColor = XColor.FromArgb(pxProperties.Line.Color.A, pxProperties.Line.Color.R, pxProperties.Line.Color.G, pxProperties.Line.Color.B);
                        XPen lPen = new XPen(lineColor, pxProperties.Line.Thickness);
                        graphics.DrawLine(lPen, pxProperties.Line.Origin, pxProperties.Line.End);
                    }

                    // The custom message is drawn whether or not a signature or line exists,
                    // anchored at its top-left point.
                    graphics.DrawString(pxProperties.CustomMessageText, pxProperties.Font, foreColor, new XPoint(pxProperties.CustomMessageLocation.X, pxProperties.CustomMessageLocation.Y), PdfSharp.Drawing.XStringFormats.TopLeft);

                    graphics.Restore(gState);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in SignatureControlToPDF", ex);
            }
        }

        /// <summary>
        /// Fills the panel's rectangle, then renders its Controls children with the panel's
        /// location plus its left and top margins as their offset.
        /// </summary>
        private void PXPanelToPDF(IPXControlProperties props, XElement control, PdfDocument pdf, ref int page, ref int pageOffset, ref XPoint locOffset, double conversionRatio)
        {
            try
            {
                XPoint customLoc = new XPoint();

                PXControlProperties pxProperties = props as PXControlProperties;

                using (XGraphics graphics = XGraphics.FromPdfPage(pdf.Pages[page]))
                {
                    XGraphicsState gState = graphics.Save();
                    XSolidBrush bb = new XSolidBrush(pxProperties.BackColor);

                    graphics.DrawRectangle(bb, pxProperties.Rectangle);

                    graphics.Restore(gState);
                }

                customLoc.X = pxProperties.Location.X + pxProperties.Margin.Left;
                // pageOffset is added to Y only. Example: Location (10, 40), both margins 5 and
                // pageOffset 765 give (15, 810).
                customLoc.Y = pxProperties.Location.Y + pageOffset + pxProperties.Margin.Top;

                // The new offset is written back through ref into the caller's parameter as well
                // as passed to the children.
                locOffset = customLoc;

                HandleControls(control, ref page, ref pageOffset, locOffset, conversionRatio);
            }
            catch (Exception ex)
            {
                throw new Exception("Exception ControlToPDF", ex);
            }
        }

        /// <summary>
        /// Same steps as PXPanelToPDF: a filled rectangle and children offset by location and
        /// margin; no image is drawn here.
        /// </summary>
        private void PXPicturePanelToPDF(IPXControlProperties props, XElement control, PdfDocument pdf, ref int page, ref int pageOffset, ref XPoint locOffset, double conversionRatio)
        {
            try
            {
                XPoint customLoc = new XPoint();

                PXControlProperties pxProperties = props as PXControlProperties;

                using (XGraphics graphics = XGraphics.FromPdfPage(pdf.Pages[page]))
                {
                    XGraphicsState gState = graphics.Save();
                    XSolidBrush bb = new XSolidBrush(pxProperties.BackColor);

                    graphics.DrawRectangle(bb, pxProperties.Rectangle);

                    graphics.Restore(gState);
                }

                customLoc.X = pxProperties.Location.X + pxProperties.Margin.Left;
                customLoc.Y = pxProperties.Location.Y + pageOffset + pxProperties.Margin.Top;

                locOffset = customLoc;

                HandleControls(control, ref page, ref pageOffset, locOffset, conversionRatio);
            }
            catch (Exception ex)
            {
                throw new Exception("Exception ControlToPDF", ex);
            }
        }

        /// <summary>
        /// Renders one element: builds its properties, moves to a new page if it would overflow,
        /// and dispatches on its name. Elements without child elements are skipped entirely.
        /// </summary>
        private void ControlToPDF(XElement control, PdfDocument pdf, ref int page, ref int pageOffset, XPoint locOffset, double conversionRatio)
        {
            if (control.HasElements)
            {
                XElement properties = control.Element("Properties");

                // Null for names the factory does not know, PXPageBreak among them; such elements
                // skip the page check and are only dispatched by name below.
                var props = PXControlPropertiesFactory.GetPXControlProperties(control.Name.LocalName);

                if (props != null)
                {
                    props.SetProperties(conversionRatio, properties, locOffset, pageOffset);

                    // The root and page breaks never trigger an automatic page break.
                    if (control.Name != "PXRootPanel" && control.Name != "PXPageBreak")
                    {
                        // When a page is added pageOffset has grown, so the properties are
                        // computed again with the new offset.
                        if (AddNewPageIfRequired((props as PXControlProperties).Location.Y, (props as PXControlProperties).Size.Height, ref pageOffset, ref page))
                        {
                            props.SetProperties(conversionRatio, properties, locOffset, pageOffset);
                        }
                    }
                }

                // Dispatch only happens when Properties has child elements. For a known name every
                // branch returns, so the loop only tests the name once on its first element.
                if (properties.HasElements)
                {
                    foreach (XElement el in properties.Elements())
                    {
                        if (control.Name == "PXPageBreak")
                        {
                            PageBreakToPDF(control, pdf, ref page, ref pageOffset, locOffset);

                            return;
                        }
                        else if (control.Name == "PXQuestionPanel")
                        {
                            QuestionPanelToPDF(props, control, pdf, ref page, ref pageOffset, locOffset, conversionRatio);

                            return;

                        }
                        else if (control.Name == "PXTextBox")
                        {
                            TextBoxToPDF(props, control, pdf, ref page, ref pageOffset, locOffset, conversionRatio);

                            return;
                        }
                        else if (control.Name == "PXCheckBox")
                        {
                            CheckBoxToPDF(props, control, pdf, ref page, ref pageOffset, locOffset, conversionRatio);

                            return;
                        }
                        else if (control.Name == "PXRadioButton")
                        {
                            RadioButtonToPDF(props, control, pdf, ref page, ref pageOffset, locOffset, conversionRatio);

                            return;
                        }
                        else if (control.Name == "PXPictureControl")
                        {
                            PictureControlToPDF(props, control, pdf, ref page, ref pageOffset, locOffset, conversionRatio);

                            return;
                        }
                        else if (control.Name == "PXDateControl")
                        {
                            DateToPDF(props, control, pdf, ref page, ref pageOffset, locOffset, conversionRatio);

                            return;
                        }
                        else if (control.Name == "PXSignatureControl")
                        {
                            SignatureControlToPDF(props, control, pdf, ref page, ref pageOffset, locOffset, conversionRatio);

                            return;
                        }
                        else if (control.Name == "PXRootPanel" || control.Name == "PXLabel" || control.Name == "PXTitlePanel" || control.Name == "PXDateDisplayPanel")
                        {
                            // The root panel is handled like any plain panel, so its rectangle is
                            // filled with its back colour too.
                            PXPanelToPDF(props, control, pdf, ref page, ref pageOffset, ref locOffset, conversionRatio);

                            return;

                        }
                        else if (control.Name == "PXPicturePanel")
                        {
                            PXPicturePanelToPDF(props, control, pdf, ref page, ref pageOffset, ref locOffset, conversionRatio);

                            return;

                        }
                    }

                    // Names that match no branch draw nothing themselves; only their Controls
                    // children are rendered, with the unchanged offset.
                    HandleControls(control, ref page, ref pageOffset, locOffset, conversionRatio);
                }
            }
        }

        /// <summary>
        /// Adds a page when a control ends below the current page, whether it starts on it or
        /// below it. The offset grows by the control's Y, so the control is placed at the top of
        /// the new page.
        /// </summary>
        public bool AddNewPageIfRequired(double y, double height, ref int pageOffset, ref int page)
        {
            // The bottom edge is truncated to int before comparing. Example: y 700 and height 150
            // on a 792 pt page give 850 > 792, so a page is added, pageOffset grows by 700 and
            // page moves on. At most one page is added per call, and a page height of 0 or less
            // never triggers one.
            int bottom = (int)(y + height);

            double pageHeight = pdf.Pages[page].Height;

            if (pageHeight > 0 && pageHeight < bottom)
            {
                NewPDFPage(pdf, this.pageBackground);
                pageOffset += (int)y;
                page += 1;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Renders the children of the element's Controls element, which must exist, sorted by
        /// integer Location/Y ascending; OrderBy keeps document order for equal Y. Every child gets
        /// the same locOffset, while page and pageOffset are shared by ref, so a page added for one
        /// child applies to all later siblings. Because page only ever increases, visiting children
        /// top to bottom keeps later content on the same or later pages.
        /// </summary>
        public void HandleControls(XElement control, ref int page, ref int pageOffset, XPoint locOffset, double conversionRatio)
        {
            var ctrls = control.Element("Controls").Elements().OrderBy(ctrl => Convert.ToInt32(ctrl.Element("Properties").Element("Location").Element("Y").Value));

            if (ctrls.Any())
            {
                foreach (XElement el in ctrls)
                {
                    ControlToPDF(el, pdf, ref page, ref pageOffset, locOffset, conversionRatio);
                }
            }
        }
    }
}
