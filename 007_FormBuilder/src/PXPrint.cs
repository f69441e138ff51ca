using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Linq;

namespace FormBuilder
{
    /// <summary>
    /// Class that contains all the methods that allow the printing of the form.
    /// Usually it's used to Print the form in Preview Mode, search for a physical printer
    /// or create a PDF file.
    /// </summary>
    public class PXPrint
    {
        #region Members
        PrintDocument _printDocument;
        PrintPreviewDialog _previewDialog;
        PrintDialog _printDialog;
        List<Bitmap> _pages;
        int _currentPage;
        Control _printedControl;

        #endregion

        #region Properties
        public Control PrintedControl
        {
            get { return _printedControl; }
            set { _printedControl = value; }
        }
        #endregion

        #region Constructors

        public PXPrint(Control printedControl)
        {
            _printedControl = printedControl;
            InitPXPrint();
        }

        public PXPrint()
        {
            _printedControl = new Control();
            InitPXPrint();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Method that initiallize all the needed members
        /// </summary>
        void InitPXPrint()
        {
            _printDocument = new PrintDocument();
            _printDocument.PrintPage += new PrintPageEventHandler(_printDocument_PrintPage);
            _pages = new List<Bitmap>();
            _currentPage = 0;
        }

        /// <summary>
        /// PrintDocument Methods that passes the pages to the graphics object.
        /// </summary>
        /// <param name="sender">PrintDocument</param>
        /// <param name="e">EventArgs</param>
        void _printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            // Draws the next pre-rendered page at the top-left of the sheet and advances the
            // counter.
            g.DrawImage(_pages[_currentPage++], 0, 0);

            // If there are any more pages in the collection, then 
            // set the HasMorePages property of parameter e to TRUE.
            if (_pages.Count > _currentPage)
                e.HasMorePages = true;
            // otherwise reset the PageCnt variable.
            else
            {
                // After the last page the counter is reset and the pages are kept, so the preview
                // window can print them again; PrepareDocument builds them anew.
                e.HasMorePages = false;
                _currentPage = 0;
            }
        }

        /// <summary>
        /// Method that checks if a control has controls inside before collecting the pages.
        /// </summary>
        /// <returns>If it contains controls</returns>
        private bool PrepareDocument()
        {
            _pages.Clear();
            return GetPages();
        }

        /// <summary>
        /// Method that collects the pages using the PXPageBreak controls as separator
        /// </summary>
        /// <returns></returns>
        private bool GetPages()
        {           
            List<Rectangle> pageLimits = new List<Rectangle>();
            Bitmap bitmap = null;

            // An empty or null form yields no pages and false, so no dialog opens.
            if (_printedControl != null && _printedControl.Controls.Count > 0)
            {
                try
                {
                    GetPageRectangles(pageLimits);

                    Graphics g;
                    g = _printedControl.CreateGraphics();
                    // The whole form is rendered to one bitmap once; each page is then copied out
                    // of it by its rectangle.
                    bitmap = new Bitmap(_printedControl.Width, _printedControl.Height, g);

                    _printedControl.DrawToBitmap(bitmap, new Rectangle(0, 0, _printedControl.Width, _printedControl.Height));
                    // Mono's DrawToBitmap paints the control itself and none of its children, so
                    // the visible children are drawn over it at their places.
                    DrawChildren(_printedControl, bitmap, Point.Empty);

                    foreach (Rectangle pageL in pageLimits)
                    {
                        Bitmap p = new Bitmap(pageL.Width, pageL.Height);
                        using (Graphics gp = Graphics.FromImage(p))
                        {
                            gp.DrawImage(bitmap, new Rectangle(0, 0, pageL.Width, pageL.Height), pageL, GraphicsUnit.Pixel);
                        }
                        _pages.Add(p);
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show(Resources.message_error_print, Resources.MessageBox_Error);
                    return false;
                }
                finally
                {
                    // Only the full-form bitmap is disposed; page bitmaps stay in _pages for the
                    // print handler.
                    if (bitmap != null)
                        bitmap.Dispose();
                }

                return true;
            }
            else
                return false;
        }

        private static void DrawChildren(Control parent, Bitmap bitmap, Point origin)
        {
            // Back to front: the first control of the collection is the topmost.
            for (int i = parent.Controls.Count - 1; i >= 0; i--)
            {
                Control child = parent.Controls[i];
                if (!child.Visible)
                    continue;
                Point location = new Point(origin.X + child.Left, origin.Y + child.Top);
                child.DrawToBitmap(bitmap, new Rectangle(location, child.Size));
                DrawChildren(child, bitmap, location);
            }
        }

        private void GetPageRectangles(List<Rectangle> pageLimits)
        {   
            // A fresh page break gives the marker text used to recognise break labels anywhere in
            // the form.
            string pageBreakString = ((Label)new PXPageBreak()).Text;
            
            if (_printedControl != null && _printedControl.Controls.Count > 0)
            {
                // Rectangle to be measured
                Rectangle rect;

                // Rectangle position default values every page'll start in the absolute left
                int x = 0, y = 0;

                // List of controls that'll contain all the pageBreakControls
                List<Control> pageBreakControls = new List<Control>();

                //Iniciallizing the controlsList with the PageBreak Controls
                GetPageBreakControls(_printedControl, pageBreakControls, pageBreakString);

                // Pages end at each break's parent panel and the next begins below it, so the
                // break strip itself is never printed. Breaks are used in child order, so pages
                // assume the breaks lie in ascending Y.
                foreach (Label c in pageBreakControls.OfType<Label>())
                {
                    rect = new Rectangle();
                    rect.X = x;
                    rect.Y = y;
                    rect.Width = _printedControl.Width;
                    rect.Height = c.Parent.Location.Y - y;

                    if (rect.Height > 0)
                        AddRectangle(pageLimits, rect);

                    y = c.Parent.Location.Y + c.Parent.Height;
                }

                // The part below the last break, or the whole form when there are none, becomes
                // the last page.
                if (y < _printedControl.Height)
                {
                    rect = new Rectangle();
                    rect.X = x;
                    rect.Y = y;
                    rect.Width = _printedControl.Width;
                    rect.Height = _printedControl.Height - y;

                    if (rect.Height > 0)
                        AddRectangle(pageLimits, rect);
                }
            }
        }

        private void GetPageBreakControls(Control control, List<Control> controls, string pageBreakString)
        {
            // Only exact Label types with the marker text match; the search recurses through all
            // nested controls.
            if (control.GetType() == typeof(Label) && control.Text == pageBreakString)
                controls.Add(control);

            if (control.Controls.Count > 0)
                foreach (Control c in control.Controls)
                    GetPageBreakControls(c, controls, pageBreakString);
        }



        private void AddRectangle(List<Rectangle> pageLimits, Rectangle currentRectangle)
        {
            int print_area_size= 0;
            PageSettings page = _printDocument.PrinterSettings.DefaultPageSettings;
            // Mono's printing leaves PrintableArea empty; the paper's size stands in for it there.
            RectangleF area = page.PrintableArea.IsEmpty ? new RectangleF(0, 0, page.PaperSize.Width, page.PaperSize.Height) : page.PrintableArea;
            // In landscape the printable area's width is used as the page height limit.
            if (page.Landscape)
            {
                print_area_size = (int)area.Width;
            }
            else  
            {
                print_area_size = (int)area.Height;
            }

            // A page taller than the printable height is split: the first slice fills one sheet,
            // the rest is handled recursively.
            if (currentRectangle.Height > print_area_size)
            {
                Rectangle firstSlice = new Rectangle(currentRectangle.X, currentRectangle.Y, currentRectangle.Width, print_area_size);
                // Slices touching no control are dropped, so blank sheets are not printed.
                if (RectangleIntersectsControls(firstSlice, _printedControl, false))
                {
                    pageLimits.Add(firstSlice);
                }

                // The remainder starts 36 pixels above the end of the first slice, overlapping it
                // by the page-break panel's height, and grows by those 36 pixels so it still
                // reaches the section's bottom.
                Rectangle remainder = new Rectangle(firstSlice.X, currentRectangle.Y + firstSlice.Height - 36, currentRectangle.Width, currentRectangle.Height - firstSlice.Height + 36);

                if (RectangleIntersectsControls(remainder, _printedControl, false))
                {
                    AddRectangle(pageLimits, remainder);
                }
            }
            else
            {
                pageLimits.Add(currentRectangle);
            }


        }

        /// <summary>
        /// True when r fully contains the bounds of some descendant; the root is skipped on the
        /// first call. Bounds are relative to each control's own parent.
        /// </summary>
        bool RectangleContainsControls(Rectangle r, Control printedControl, bool includeParent)
        {
            bool contains = false;

            if (includeParent)
                if (r.Contains(printedControl.Bounds))
                    return true;

            foreach (Control child in printedControl.Controls)
            {
                contains = RectangleContainsControls(r, child, true);
                if (contains)
                    return contains;
            }

            return contains;
        }

        /// <summary>
        /// Same walk as RectangleContainsControls but tests intersection; the root is skipped so
        /// the form's own bounds never count.
        /// </summary>
        bool RectangleIntersectsControls(Rectangle r, Control printedControl, bool includeParent)
        {
            bool intersects = false;

            if (includeParent)
                if (r.IntersectsWith(printedControl.Bounds))
                    return true;

            foreach (Control child in printedControl.Controls)
            {
                intersects = RectangleIntersectsControls(r, child, true);
                if (intersects)
                    return intersects;
            }

            return intersects;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Method that displays a print form presentation. First it creates pages objects
        /// and stores them in a bitmap list.
        /// </summary>
        /// <returns>If there is pages</returns>
        public bool PrintPreview()
        {
            if (PrepareDocument())
            {
                _previewDialog = new PrintPreviewDialog();
                _previewDialog.Document = _printDocument;
                _previewDialog.ShowDialog();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Method that prints the form with the attached printer. First it creates pages objects
        /// and stores them in a bitmap list and then gicing the given printer settings prints all
        /// the pages in the document.
        /// </summary>
        /// <returns>If there is pages</returns>
        public bool Print()
        {
            if (PrepareDocument())
            {
                // Pages are built before the printer dialog; if the user cancels, they stay in
                // _pages until the next PrepareDocument replaces them.
                if (PrinterSetup())
                {
                    _printDocument.Print();
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Method that displays a printer settings form presentation. Here the user choose the
        /// attached printer and its options.
        /// </summary>
        /// <returns></returns>
        public bool PrinterSetup()
        {
            _printDialog = new PrintDialog();
            _printDialog.Document = _printDocument;
            if (_printDialog.ShowDialog() == DialogResult.OK)
                return true;
            else
                return false;


        }

        /// <summary>
        /// Creates a PDF file with the standard FormBuilder structure and the controls inside.
        /// It won't show anything and prompts the user with a windows save file dialog to save the
        /// file.
        /// </summary>
        /// <param name="xml">XML string that contains the xml form file</param>
        /// <returns></returns>
        public bool PrintToPDF(string xml)
        {
            // The PDF is built from the form XML, not from the rendered page bitmaps, and true is
            // returned whatever CreatePDF does.
            XmlToPDF pdf = new XmlToPDF();
            pdf.CreatePDF(xml);
            return true;
        }

        /// <summary>
        /// Creates a PDF file with the standard FormBuilder structure and the controls inside given a filename.
        /// It won't show anything and save directly into the given filename
        /// </summary>
        /// <param name="xml">XML string that contains the xml form file</param>
        /// <param name="file">Folder and filename where the file'll be saved</param>
        /// <returns></returns>
        public static bool SaveToPDF(string xml, string file)
        {
            XmlToPDF pdf = new XmlToPDF();
            pdf.fileName = file;
            pdf.CreatePDF(xml);
            return true;
        }

        #endregion
    }
}
