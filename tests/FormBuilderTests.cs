/*
 * Renders FormBuilder forms to PDF with PXPrint.SaveToPDF and inspects the files with the pdfinfo,
 * pdftotext and pdfimages command-line tools. It then drives designer controls in process: a page
 * break dragged through protected mouse handlers called by reflection, a picture field's XML round
 * trip, and its load button meeting a file that is no picture. It also previews a panel taller
 * than a page. Dialogs that block the test thread are answered by a Windows Forms timer whose Tick
 * runs inside their modal loop. Each test owns a unique PDF path that Dispose deletes.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using FormBuilder;
using Xunit;

public class FormBuilderTests : IDisposable
{
    readonly string pdf = Path.Combine(Path.GetTempPath(), "form-" + Guid.NewGuid().ToString("N") + ".pdf");

    public void Dispose() { File.Delete(pdf); }

    /// <summary>
    /// -f and -l limit the output to one page, -layout keeps the text's positions, and "-" sends
    /// the text to standard output.
    /// </summary>
    static string Text(string file, int page) { return Programs.Output("pdftotext", "-f " + page + " -l " + page + " -layout " + file + " -"); }

    /// <summary>
    /// Takes the "Pages:" line of pdfinfo and parses what follows its six characters.
    /// </summary>
    static int Pages(string file) { return int.Parse(Programs.Output("pdfinfo", file).Split('\n').First(l => l.StartsWith("Pages:")).Substring(6).Trim()); }

    /// <summary>
    /// Wraps control XML in a root panel 850 wide and 3000 high, tall enough for controls down to y
    /// 2450.
    /// </summary>
    static string Root(string controls)
    {
        return "<PXRootPanel><Properties><Location><X>0</X><Y>0</Y></Location><Size><Width>850</Width><Height>3000</Height></Size></Properties><Controls>" + controls + "</Controls></PXRootPanel>";
    }

    /// <summary>
    /// Text boxes are 600 by 60 at x 20; only y and the text vary.
    /// </summary>
    static string TextBox(int y, string text)
    {
        return "<PXTextBox><Properties><Location><X>20</X><Y>" + y + "</Y></Location><Size><Width>600</Width><Height>60</Height></Size><Text>" + text + "</Text></Properties></PXTextBox>";
    }

    [Fact]
    public void TheSampleFormGivesTwoPagesWithItsTextsPicturesAndSignature()
    {
        PXPrint.SaveToPDF(File.ReadAllText(Path.Combine(Programs.Repo, "examples", "formbuilder", "form.xml")), pdf);

        Assert.Equal(2, Pages(pdf));
        string first = Text(pdf, 1);
        foreach (string text in new[] { "Medical History", "Do you have any allergies?", "Penicillin", "No known allergies", "Patient: Ann Smith", DateTime.Now.ToString("dddd, MMMM dd, yyyy") })
            Assert.Contains(text, first);
        Assert.Contains("Signature of the patient", Text(pdf, 2));
        // Images per page: check box, radio button and picture, then the signature.
        string[] images = Programs.Output("pdfimages", "-list " + pdf).Split('\n').Skip(2).Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).Where(c => c.Length > 2 && c[2] == "image").Select(c => c[0]).ToArray();
        Assert.Equal(new[] { "1", "1", "1", "2" }, images);
        // The date sits at 20, 290 (0.7 points a unit): its panel in a label, each offset once.
        string date = Programs.Output("pdftotext", "-bbox -f 1 -l 1 " + pdf + " -").Split('\n').First(l => l.Contains(">" + DateTime.Now.ToString("dddd,") + "<"));
        Assert.Contains("xMin=\"14.0", date);
        Assert.Contains("yMin=\"203.0", date);
    }

    [Fact]
    public void AControlCrossingOrBelowThePageBottomMovesToTheNextPage()
    {
        // The expected layout puts the box spanning 1180 to 1240 on page two, with nothing of it
        // on page one, and the box at 2450 alone on page three.
        PXPrint.SaveToPDF(Root(TextBox(100, "Top line") + TextBox(1180, "Crossing line") + TextBox(2450, "Line after a gap")), pdf);

        Assert.Equal(3, Pages(pdf));
        Assert.Contains("Top line", Text(pdf, 1));
        Assert.DoesNotContain("Crossing line", Text(pdf, 1));
        Assert.StartsWith("Crossing line", Text(pdf, 2).Trim());
        Assert.StartsWith("Line after a gap", Text(pdf, 3).Trim());
    }

    [Fact]
    public void ASignatureWithoutALineGivesItsMessage()
    {
        // The message's location and size are given relative to the control; with no signature
        // drawn, that text is what must reach the page.
        PXPrint.SaveToPDF(Root("<PXSignatureControl><Properties><Location><X>20</X><Y>100</Y></Location><Size><Width>600</Width><Height>150</Height></Size>" +
            "<CustomMessageLocation><X>0</X><Y>115</Y></CustomMessageLocation><CustomMessageSize><Width>400</Width><Height>30</Height></CustomMessageSize>" +
            "<CustomMessageText>Signed without a line</CustomMessageText></Properties></PXSignatureControl>"), pdf);

        Assert.Contains("Signed without a line", Text(pdf, 1));
    }

    /// <summary>
    /// Calls a protected Control handler such as OnMouseDown with a left-button event at x, y, with
    /// no real mouse involved.
    /// </summary>
    static void Mouse(Control control, string method, int x, int y)
    {
        typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
    }

    [Fact]
    public void APageBreakDraggedDownSnapsToTwelvePixelsAndTheFieldItPassesMovesAboveIt()
    {
        // Rows 48 pixels high: above at 0, the break at 48, passed at 84 and below at 132.
        Panel form = new Panel { Size = new Size(744, 600) };
        Panel above = new Panel { Bounds = new Rectangle(0, 0, 744, 48) };
        Panel passed = new Panel { Bounds = new Rectangle(0, 84, 744, 48) };
        Panel below = new Panel { Bounds = new Rectangle(0, 132, 744, 48) };
        PXPageBreak pageBreak = new PXPageBreak { Location = new Point(0, 48) };
        form.Controls.AddRange(new Control[] { above, pageBreak, passed, below });
        Label label = pageBreak;

        // Pressing at y 10 and releasing at y 60 moves the break 50 down, from 48 to 98; snapped
        // to a multiple of 12 that gives 96.
        Mouse(label, "OnMouseDown", 10, 10);
        Mouse(label, "OnMouseMove", 10, 60);
        Mouse(label, "OnMouseUp", 10, 60);

        Assert.Equal(96, pageBreak.Top);
        // The field the break passed over takes the break's old place at 48, while the field under
        // the new position stays at 132.
        Assert.Equal(new[] { 0, 48, 132 }, new[] { above.Top, passed.Top, below.Top });
    }

    [Fact]
    public void APictureFieldWritesItsPictureAsFormXmlThatReadsBackAndRenders()
    {
        PXPictureControl picture = new PXPictureControl { Location = new Point(36, 48), Size = new Size(200, 100) };
        Bitmap red = new Bitmap(20, 10);
        using (Graphics g = Graphics.FromImage(red))
            g.Clear(Color.Red);
        picture.Image = red;
        StringBuilder xml = new StringBuilder();
        // The declaration is left out so the same fragment can go inside Root's Controls element
        // for the PDF below.
        using (XmlWriter writer = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
            picture.WriteXml(writer);

        PXPictureControl read = new PXPictureControl();
        // Reading back must restore the bounds and the image, and its red pixel shows the picture
        // data survived the trip.
        read.ReadXml(XmlReader.Create(new StringReader(xml.ToString())));
        Assert.Equal(new Rectangle(36, 48, 200, 100), read.Bounds);
        Assert.Equal(new Size(20, 10), read.Image.Size);
        Assert.Equal(Color.Red.ToArgb(), ((Bitmap)read.Image).GetPixel(5, 5).ToArgb());

        PXPrint.SaveToPDF(Root(xml.ToString()), pdf);
        Assert.Contains(" image ", Programs.Output("pdfimages", "-list " + pdf));
    }

    [Fact]
    public void AFileThatIsNoPictureIsReportedAndThePictureKept()
    {
        string text = Path.ChangeExtension(pdf, ".txt");
        File.WriteAllText(text, "no picture");
        Form window = new Form();
        PXPictureControl picture = new PXPictureControl { Size = new Size(200, 100) };
        window.Controls.Add(picture);
        window.Show();
        string shown = null;
        // The load button's file dialog takes the text file in its name box; the error box is
        // read and closed.
        var driver = new System.Windows.Forms.Timer { Interval = 200 };
        // The click below opens a modal file dialog, and this timer keeps ticking inside it. A
        // message box has its title recorded and is closed. A dialog whose focus is in a combo box
        // gets the text file's path and is accepted.
        driver.Tick += (s, e) =>
        {
            Form open = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != window);
            if (open == null) return;
            if (open.GetType().Name == "MessageBoxForm")
            {
                shown = open.Text;
                open.Close();
            }
            else if (open.ActiveControl is ComboBox)
            {
                open.ActiveControl.Text = text;
                ((Button)open.AcceptButton).PerformClick();
            }
        };
        driver.Start();
        try
        {
            // PerformClick returns only after the dialogs close; the finally stops the timer and
            // deletes the text file even if it throws.
            picture.Controls.OfType<Button>().Single().PerformClick();
        }
        finally
        {
            driver.Stop();
            window.Close();
            File.Delete(text);
        }

        Assert.NotNull(shown);
        // A non-null title proves an error was shown, and the image stays unset after the failed
        // load.
        Assert.Null(picture.Image);
    }

    [Fact]
    public void PreviewOfAControlTallerThanAPageMakesSeveralPagesThatThePreviewCanPrintAgain()
    {
        Form window = new Form();
        // 2400 high, with a label at 2370 near its bottom, so the preview needs more than one
        // page.
        Panel form = new Panel { Size = new Size(744, 2400), BackColor = Color.White };
        foreach (int y in new[] { 100, 1300, 2300 })
            form.Controls.Add(new Label { Text = "Field at " + y, Location = new Point(20, y), BackColor = Color.Red });
        // At the form's bottom, which the last page must still hold.
        form.Controls.Add(new Label { Text = "Last field", Location = new Point(20, 2370), BackColor = Color.Blue });
        window.Controls.Add(form);
        window.Show();
        int pages = 0, red = 0, blue = 0;
        Exception error = null;
        var printer = new System.Windows.Forms.Timer { Interval = 200 };
        // Stops itself on finding the preview dialog, so its work runs once.
        printer.Tick += (s, e) =>
        {
            PrintPreviewDialog dialog = Application.OpenForms.OfType<PrintPreviewDialog>().FirstOrDefault();
            if (dialog == null) return;
            printer.Stop();
            try
            {
                // As the preview window does: once to show the pages, once more to print them.
                PreviewPageInfo[] shown = null;
                // Only the second pass's pages are kept, so printing again must still give every
                // page.
                for (int run = 0; run < 2; run++)
                {
                    var controller = new PreviewPrintController();
                    dialog.Document.PrintController = controller;
                    dialog.Document.Print();
                    shown = controller.GetPreviewPageInfo();
                }
                pages = shown.Length;
                // The first page holds the first label's pixels.
                Bitmap first = (Bitmap)shown[0].Image;
                // Sampling every fourth pixel in each direction is enough to find a solid label
                // colour.
                for (int x = 0; x < first.Width; x += 4)
                    for (int y = 0; y < first.Height; y += 4)
                        red += first.GetPixel(x, y).ToArgb() == Color.Red.ToArgb() ? 1 : 0;
                Bitmap last = (Bitmap)shown[shown.Length - 1].Image;
                for (int x = 0; x < last.Width; x += 4)
                    for (int y = 0; y < last.Height; y += 4)
                        blue += last.GetPixel(x, y).ToArgb() == Color.Blue.ToArgb() ? 1 : 0;
            }
            catch (Exception ex) { error = ex; }
            dialog.Close();
        };
        printer.Start();

        // PrintPreview returns only after the timer closes the dialog, and must return true.
        Assert.True(new PXPrint(form).PrintPreview());
        window.Close();

        Assert.Null(error);
        Assert.True(pages > 1);
        Assert.True(red > 0);
        Assert.True(blue > 0);
    }
}
