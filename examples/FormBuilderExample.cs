/*
 * Runs in one of two modes. Two arguments convert a form XML file straight to a PDF and exit.
 * "preview" builds a white panel standing in for a form and runs a message loop until the window
 * closes. Each button makes a new PXPrint over that panel, so no print state is kept between
 * clicks.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FormBuilder;

namespace Examples
{
    /// <summary>
    /// The caller's part for FormBuilder. Arguments: a form XML file and the PDF to write; or
    /// "preview", for a window with a picture field and a page break, previewed for printing, with
    /// a button for each of PXPrint's print calls.
    /// </summary>
    static class FormBuilderExample
    {
        public static int Run(string[] args)
        {
            // This is tested before "preview", so any two arguments are taken as a form path and a
            // PDF path.
            if (args.Length == 2)
            {
                PXPrint.SaveToPDF(File.ReadAllText(args[0]), args[1]);
                Console.WriteLine("Saved " + args[1]);
                return 0;
            }
            if (args.Length != 1 || args[0] != "preview")
            {
                Console.Error.WriteLine("usage: Examples.exe formbuilder form.xml out.pdf | formbuilder preview");
                return 2;
            }

            Form window = new Form { Text = "FormBuilder preview", ClientSize = new Size(780, 600) };
            Panel form = new Panel { Location = new Point(0, 32), Size = new Size(744, 1400), BackColor = Color.White };
            form.Controls.Add(new PXPictureControl { Location = new Point(24, 24), Size = new Size(240, 180) });
            // The break at y 408 lies below the picture (y 24 to 204), so the label at y 468 falls
            // on the second page.
            form.Controls.Add(new PXPageBreak { Location = new Point(0, 408) });
            form.Controls.Add(new Label { Text = "Page two", Location = new Point(24, 468), AutoSize = true });
            // The 1400-high form is taller than the 600-high window, so AutoScroll lets the user
            // reach page two. The buttons sit in the same scroller above the form's y 32.
            Panel scroller = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            scroller.Controls.Add(form);
            Button preview = new Button { Text = "Print preview", Location = new Point(4, 4), Width = 120 };
            preview.Click += (sender, e) => new PXPrint(form).PrintPreview();
            Button print = new Button { Text = "Print", Location = new Point(128, 4), Width = 120 };
            print.Click += (sender, e) => new PXPrint(form).Print();
            Button setup = new Button { Text = "Printer setup", Location = new Point(252, 4), Width = 120 };
            setup.Click += (sender, e) => new PXPrint(form).PrinterSetup();
            Button pdf = new Button { Text = "Print to PDF", Location = new Point(376, 4), Width = 120 };
            // The form XML is found by climbing three folders above the program folder into
            // formbuilder.
            pdf.Click += (sender, e) => new PXPrint(form).PrintToPDF(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "formbuilder", "form.xml")));
            scroller.Controls.AddRange(new Control[] { preview, print, setup, pdf });
            window.Controls.Add(scroller);
            // Shown is raised when the window first appears, so the preview opens without a click.
            window.Shown += (sender, e) => preview.PerformClick();
            Application.Run(window);
            return 0;
        }
    }
}
