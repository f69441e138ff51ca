using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.IO;

namespace FormBuilder
{
    [Serializable()]
    public class PXPictureControl : PXBaseControl
    {
        #region Members

        Button _setPictureButton;
        Bitmap _image;

        #endregion

        #region Properties

        public bool SetPictureButtonVisible
        {
            get { return _setPictureButton.Visible; }
            set { _setPictureButton.Visible = value; }
        }

        public Image Image
        {
            // Assumes ChildControl is a PictureBox, as created in PreInitializeComponents;
            // otherwise the cast yields null and access throws.
            get { return (ChildControl as PictureBox).Image; }
            set { (ChildControl as PictureBox).Image = value; }
        }

        public bool ShouldSerializeImage()
        {
            return ((ChildControl as PictureBox).Image != null);
        }

        public PictureBoxSizeMode SizeMode
        {
            get 
            {
                // Before ChildControl exists, the getter reports Zoom, the mode set during
                // construction.
                if (ChildControl != null)
                    return (ChildControl as PictureBox).SizeMode;
                else
                    return PictureBoxSizeMode.Zoom;
            }
            set { (ChildControl as PictureBox).SizeMode = value; }
        }

        /// <summary>
        /// Always serialized so the saved form keeps its size mode even when it is the default
        /// Zoom.
        /// </summary>
        public bool ShouldSerializeSizeMode()
        { return true; }

        #endregion

        #region Constructors

        public PXPictureControl()
            : base()
        {
            InitializeComponent();
        }

        #endregion

        #region Override Methods

        protected override void PreInitializeComponents()
        {
            this.SuspendLayout();

            ChildControl = new PictureBox();
            SizeMode = PictureBoxSizeMode.Zoom;

            ChildControl.Dock = DockStyle.Fill;
            
            base.PreInitializeComponents();

            this.ResumeLayout(true);
        }

        protected override void PostInitializeComponents()
        {
            this.SuspendLayout();

            base.PostInitializeComponents();
            
            this.ResumeLayout(true);
        }

        #endregion

        #region Event Methods

        private void InitializeComponent()
        {
            this.SuspendLayout();

            _setPictureButton = new Button();
            _setPictureButton.Image = Resources.loadPicture.ToBitmap();
            _setPictureButton.Size = new Size(16, 16);
            _setPictureButton.FlatStyle = FlatStyle.Flat;
            _setPictureButton.FlatAppearance.BorderSize = 0;
            Controls.Add(_setPictureButton);
            _setPictureButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _setPictureButton.Location = new Point(Width - _setPictureButton.Width - 3, Height - _setPictureButton.Height - 3);
            _setPictureButton.Click += new EventHandler(_setPictureButton_Click);

            ChildControl.KeyDown += new KeyEventHandler(PXKeyDown);

            Controls.Add(ChildControl);

            _setPictureButton.BringToFront();

            this.ResumeLayout(true);
        }

        //
        // Set Picture Button
        //
        /// <summary>
        /// Initialize a OpenDialo control to load an image for this control
        /// </summary>
        /// <param name="sender">Button that was clicked</param>
        /// <param name="e">Event data</param>
        void _setPictureButton_Click(object sender, EventArgs e)
        {
            // The file dialog can change the working directory; it is saved here and restored at
            // the end.
            string _fileNameDirectory = Directory.GetCurrentDirectory();

            using (OpenFileDialog _fileNameDialog = new OpenFileDialog())
            {
                _fileNameDialog.ShowDialog(this);
                // An empty file name means the dialog was cancelled and the current image is kept.
                if (_fileNameDialog.FileName.Length > 0)
                {
                    Bitmap loadedImage;
                    try
                    {
                        loadedImage = new Bitmap(_fileNameDialog.FileName);
                    }
                    catch (ArgumentException ex)
                    {
                        // Not a picture: the current image is kept.
                        MessageBox.Show(ex.Message, Resources.MessageBox_Error);
                        Directory.SetCurrentDirectory(_fileNameDirectory);
                        return;
                    }

                    // Resize bitmap if total size exceeds a third of 500000 pixels
                    int size; double _resizeFactor;
                    size = (loadedImage.Size.Width * loadedImage.Size.Height);
                    // Images under 166,666 pixels are kept as loaded.
                    if (size < 500000 / 3)
                        _image = loadedImage;
                    else
                    {
                        // Scales both sides by the same factor so the area becomes about 166,666
                        // pixels with aspect ratio kept; 1000x1000 gives factor √6≈2.449, so about
                        // 408x408. The loaded picture, and its hold on the file, is then released.
                        _resizeFactor = Math.Sqrt((3 * size) / 500000.0);
                        _image = new Bitmap(loadedImage,
                            (int)(loadedImage.Size.Width / _resizeFactor),
                            (int)(loadedImage.Size.Height / _resizeFactor));
                        loadedImage.Dispose();
                    }
                    (ChildControl as PictureBox).Image = _image;
                }
            }
            Directory.SetCurrentDirectory(_fileNameDirectory);
        }

        /// <summary>
        /// Method to add a new button to the control if there isn't one, used when creating the 
        /// control from a XML form file
        /// </summary>
        private void InitButton()
        {
            if (_setPictureButton == null)
            {
                _setPictureButton = new Button();
                _setPictureButton.Text = "Load Image";
                _setPictureButton.Size = new Size(72, 24);

                Controls.Add(_setPictureButton);
                _setPictureButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                _setPictureButton.Location = new Point(Width - 30, Height - 30);

                _setPictureButton.Click += new EventHandler(_setPictureButton_Click);
                _setPictureButton.BringToFront();
            }
        }

        /// <summary>
        /// Method to write this control to an XML file
        /// </summary>
        /// <param name="writer">XML to write to</param>
        public override void WriteXml(XmlWriter writer)
        {
            _serialize.WriteXml(writer, this);
        }

        /// <summary>
        /// Method to construct this control from an XML file
        /// </summary>
        /// <param name="reader">XML to read from</param>
        public override void ReadXml(XmlReader reader)
        {
            _serialize.ReadXml(reader, this);
        }

        /// <summary>
        /// The method to draw the control in the form
        /// </summary>
        /// <param name="e">The EventArgs that the paint event gives</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!Focused)
            {
                // Draws the gray rounded border on the window handle only while the control lacks
                // focus.
                Rectangle rectangle = new Rectangle(1, 1, this.Width - 2, this.Height - 2);
                using (Graphics graphics = Graphics.FromHwnd(this.Handle))
                using (Pen pen = new Pen(Color.Gray))
                using (System.Drawing.Drawing2D.GraphicsPath path = RoundedFrame.Create(rectangle))
                {
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    graphics.DrawPath(pen, path);
                }
            }
        }

        /// <summary>
        /// Method to catch KeyDown Event
        /// </summary>
        /// <param name="sender">Object that fires the event, normally an user control</param>
        /// <param name="e">Event class</param>
        public override void PXKeyDown(object sender, KeyEventArgs e)
        {
            // Delete is swallowed here and never reaches the base handler.
            if (e.KeyCode == Keys.Delete)
                return;
            else
                base.PXKeyDown(sender, e);
        }

        /// <summary>
        /// Implicit operator to cast PXPictureControl to PictureBox
        /// </summary>
        /// <param name="pxPictureControl">PXPictureControl</param>
        public static implicit operator PictureBox(PXPictureControl pxPictureControl)
        {
            return (pxPictureControl.ChildControl as PictureBox);
        }

        #endregion
    }
}
