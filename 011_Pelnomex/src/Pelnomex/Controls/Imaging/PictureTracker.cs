/*
 * Shows a thumbnail of a larger picture, dims all of it except a rectangle marking the part the
 * host view currently shows, and prints the zoom percentage in the top-left corner. The host sets
 * Picture, which builds the thumbnail and its placement in picturePanel. After each repaint of its
 * own picture box, the host calls OnPictureBoxPainted to move the highlight. Dragging the
 * highlight raises ScrollPictureEvent with movement as fractions of the thumbnail size, and the
 * buttons raise ZoomPictureEvent.
 */
namespace Pelnomex.Controls.Imaging
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    internal class PictureTracker : UserControl
    {
        /// <summary>
        /// Alpha 180 gray laid over the thumbnail outside the highlight, so the visible part stands
        /// out undimmed.
        /// </summary>
        private Brush transparentBrush = new SolidBrush(Color.FromArgb(180, 0xc0, 0xc0, 0xc0));
        private Image thumbnail;
        private Cursor handCursor;
        private Cursor trackerCursor;
        /// <summary>
        /// ZoomRate wraps this field. Writing the field directly does not repaint, so the button
        /// handlers that set it call Invalidate themselves.
        /// </summary>
        public int CurrentZoomRate;
        /// <summary>
        /// Where the thumbnail is drawn inside picturePanel; highlightingRect, drag tests and
        /// movement rates all use this panel's coordinates.
        /// </summary>
        private Rectangle pictureDestRect = new Rectangle(0, 0, 0, 0);
        /// <summary>
        /// Empty until the first OnPictureBoxPainted call after a picture is set; while empty, that
        /// call invalidates the whole panel.
        /// </summary>
        private Rectangle highlightingRect = new Rectangle(0, 0, 0, 0);
        private bool isDragging;
        private Point lastMousePosOfDragging = new Point(0, 0);
        private Font zoomRateFont = new Font("Times New Roman", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
        private IContainer components;
        private Panel picturePanel;
        private TransparentButton zoomInButton;
        private TransparentButton zoomOutButton;
        private TransparentButton fitToWindowButton;
        private TransparentButton actualsizeButton;
        private ToolTip toolTip1;
        private TransparentButton fitHorizontal;

        public event PictureTrackerClosedHandler PictureTrackerClosed;
        
        public event ScrollPictureEventHandler ScrollPictureEvent;
        
        public event PictureEventHandler ZoomPictureEvent;

        public PictureTracker()
        {
            this.InitializeComponent();

            this.handCursor = Util.CreateCursorFromFile("Pelnomex.Controls.Imaging.Hand.cur");
            this.trackerCursor = Util.CreateCursorFromFile("Pelnomex.Controls.Imaging.Tracker.cur");
        }

        /// <summary>
        /// Disposes any previous thumbnail first. The target area is the panel moved in one pixel
        /// at left and top and shrunk by 20 in width and 2 in height. The thumbnail is made at that
        /// height and then placed by ScaleToFit.
        /// </summary>
        public Image Picture
        {
            set
            {
                if (this.thumbnail != null)
                {
                    this.thumbnail.Dispose();
                }
                if (value != null)
                {
                    Rectangle rect = this.picturePanel.ClientRectangle;
                    rect.X++;
                    rect.Y++;
                    rect.Width -= 20;
                    rect.Height -= 2;
                    this.thumbnail = Util.CreateThumbnail(value, rect.Height);
                    this.pictureDestRect = Util.ScaleToFit(this.thumbnail, rect, false);
                    this.highlightingRect = new Rectangle(0, 0, 0, 0);
                }
                else
                {
                    this.thumbnail = null;
                }
            }
        }

        public int ZoomRate
        {
            get
            {
                return this.CurrentZoomRate;
            }
            set
            {
                this.CurrentZoomRate = value;
                this.Invalidate();
            }
        }

        public bool HideTracker
        {
            get
            {
                return this.Visible;
            }
            set
            {
                this.Visible = value;
            }
        }

        /// <summary>
        /// Maps the visible part of the host picture box onto the thumbnail by proportion. Example:
        /// pictureBoxRect width 1000, showingRect X 250 and width 500, pictureDestRect X 10 and
        /// width 200 give xRate 0.25 and widthRate 0.5, so the highlight gets X 60 and width 100.
        /// </summary>
        public void OnPictureBoxPainted(Rectangle showingRect, Rectangle pictureBoxRect)
        {
            Region region;
            if (this.highlightingRect.IsEmpty)
            {
                region = new Region(this.picturePanel.ClientRectangle);
            }
            else
            {
                region = new Region(this.highlightingRect);
            }
            float widthRate = ((float)showingRect.Width) / ((float)pictureBoxRect.Width);
            float xRate = ((float)showingRect.X) / ((float)pictureBoxRect.Width);
            float heightRate = ((float)showingRect.Height) / ((float)pictureBoxRect.Height);
            float yRate = ((float)showingRect.Y) / ((float)pictureBoxRect.Height);
            this.highlightingRect = new Rectangle((int)(this.pictureDestRect.X + (this.pictureDestRect.Width * xRate)), (int)(this.pictureDestRect.Y + (this.pictureDestRect.Height * yRate)), (int)(this.pictureDestRect.Width * widthRate), (int)(this.pictureDestRect.Height * heightRate));
            // Old area united with new so the panel repaints both, erasing the previous highlight
            // and drawing the new one.
            region.Union(this.highlightingRect);
            this.picturePanel.Invalidate(region);
            region.Dispose();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle clientRectangle = this.ClientRectangle;
            // Shrinking by one keeps the right and bottom border lines inside the client area.
            clientRectangle.Width--;
            clientRectangle.Height--;
            e.Graphics.DrawRectangle(Pens.Navy, clientRectangle);
            e.Graphics.DrawString(this.ZoomRate + "%", this.zoomRateFont, Brushes.Black, 3f, 3f);
        }

        private void picturePanel_Paint(object sender, PaintEventArgs e)
        {
            if (this.thumbnail != null)
            {
                // Thumbnail first, then the dimming over everything but the highlight; with no
                // positive-size highlight the whole thumbnail is dimmed.
                e.Graphics.DrawImage(this.thumbnail, this.pictureDestRect);
                using (Region region = new Region(this.pictureDestRect))
                {
                    if ((this.highlightingRect.Width > 0) && (this.highlightingRect.Height > 0))
                    {
                        region.Exclude(this.highlightingRect);
                    }
                    e.Graphics.FillRegion(this.transparentBrush, region);
                }
            }
        }

        /// <summary>
        /// Hides and disables the control, then tells subscribers, if any, that it was closed.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Visible = false;
            this.Enabled = false;
            if (this.PictureTrackerClosed != null)
            {
                this.PictureTrackerClosed();
            }
        }

        private void picturePanel_MouseDown(object sender, MouseEventArgs e)
        {
            // A drag can start only when the press lands inside the highlight.
            if (this.highlightingRect.Contains(e.X, e.Y))
            {
                this.isDragging = true;
                this.lastMousePosOfDragging = new Point(e.X, e.Y);
            }
        }

        private void picturePanel_MouseMove(object sender, MouseEventArgs e)
        {
            if ((this.ScrollPictureEvent != null) && this.isDragging)
            {
                // Each move reports only the step since the last position. Example: dx 10 on a
                // 200-pixel-wide thumbnail gives xMovementRate 0.05. The highlight itself moves
                // only when the host next calls OnPictureBoxPainted.
                if ((this.lastMousePosOfDragging.X != e.X) || (this.lastMousePosOfDragging.Y != e.Y))
                {
                    int dx = e.X - this.lastMousePosOfDragging.X;
                    int dy = e.Y - this.lastMousePosOfDragging.Y;
                    this.lastMousePosOfDragging = new Point(e.X, e.Y);
                    float xMovementRate = ((float)dx) / ((float)this.pictureDestRect.Width);
                    float yMovementRate = ((float)dy) / ((float)this.pictureDestRect.Height);
                    this.ScrollPictureEvent(xMovementRate, yMovementRate);
                }
            }
            // Hand cursor while dragging or hovering over the highlight, so it shows what can be
            // grabbed.
            if (this.isDragging || this.highlightingRect.Contains(e.X, e.Y))
            {
                this.Cursor = this.handCursor;
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void picturePanel_MouseUp(object sender, MouseEventArgs e)
        {
            // Any release ends the drag, wherever the pointer is.
            this.isDragging = false;
        }

        /// <summary>
        /// Over the control's border area the tracker cursor shows, unless a drag is running.
        /// </summary>
        private void PictureTracker_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.isDragging)
            {
                this.Cursor = this.handCursor;
            }
            else
            {
                this.Cursor = this.trackerCursor;
            }
        }

        private void Button_MouseMove(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Leaves an 18-pixel strip at the top for the zoom text drawn in OnPaint and 5-pixel
            // margins on the sides and bottom, since the height minus 23 ends 5 pixels above the
            // bottom.
            this.picturePanel.Location = new Point(5, 18);
            this.picturePanel.Width = this.ClientRectangle.Width - 10;
            this.picturePanel.Height = this.ClientRectangle.Height - 23;
        }

        /// <summary>
        /// ZoomPictureEvent is called without a null check, so the zoom buttons expect a
        /// subscriber.
        /// </summary>
        private void zoomInButton_Click(object sender, EventArgs e)
        {
            this.ZoomPictureEvent(PictureEvent.ZoomIn);
        }

        private void zoomOutButton_Click(object sender, EventArgs e)
        {
            this.ZoomPictureEvent(PictureEvent.ZoomOut);
        }

        private void fitToWindowButton_Click(object sender, EventArgs e)
        {
            this.ZoomPictureEvent(PictureEvent.FitToWindow);
        }

        private void actualSizeButton_Click(object sender, EventArgs e)
        {
            // Shows 100% at once, before the host reacts to ActualSize.
            this.CurrentZoomRate = 100;
            this.Invalidate();
            this.ZoomPictureEvent(PictureEvent.ActualSize);
        }

        private void fitHorizontal_Click(object sender, EventArgs e)
        {
            // Also shows 100% at once, before the host handles FitWidth.
            this.CurrentZoomRate = 100;
            this.Invalidate();
            this.ZoomPictureEvent(PictureEvent.FitWidth);
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the tooltip; child controls are released by the base Dispose.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes and positions come from resources. Panel paint and mouse events drive drawing and
        /// dragging. Every button except fitHorizontal also resets the cursor on mouse move.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            System.ComponentModel.ComponentResourceManager manager = new System.ComponentModel.ComponentResourceManager(typeof(PictureTracker));
            this.picturePanel = new Panel();
            this.toolTip1 = new ToolTip(this.components);
            this.fitHorizontal = new TransparentButton();
            this.actualsizeButton = new TransparentButton();
            this.fitToWindowButton = new TransparentButton();
            this.zoomOutButton = new TransparentButton();
            this.zoomInButton = new TransparentButton();
            base.SuspendLayout();
            this.picturePanel.BackColor = System.Drawing.Color.Transparent;
            manager.ApplyResources(this.picturePanel, "picturePanel");
            this.picturePanel.Name = "picturePanel";
            this.picturePanel.Paint += new PaintEventHandler(this.picturePanel_Paint);
            this.picturePanel.MouseMove += new MouseEventHandler(this.picturePanel_MouseMove);
            this.picturePanel.MouseDown += new MouseEventHandler(this.picturePanel_MouseDown);
            this.picturePanel.MouseUp += new MouseEventHandler(this.picturePanel_MouseUp);
            manager.ApplyResources(this.fitHorizontal, "fitHorizontal");
            this.fitHorizontal.BackColor = System.Drawing.Color.Transparent;
            this.fitHorizontal.Name = "fitHorizontal";
            this.toolTip1.SetToolTip(this.fitHorizontal, manager.GetString("fitHorizontal.ToolTip"));
            this.fitHorizontal.Click += new EventHandler(this.fitHorizontal_Click);
            manager.ApplyResources(this.actualsizeButton, "actualsizeButton");
            this.actualsizeButton.BackColor = System.Drawing.Color.Transparent;
            this.actualsizeButton.Name = "actualsizeButton";
            this.toolTip1.SetToolTip(this.actualsizeButton, manager.GetString("actualsizeButton.ToolTip"));
            this.actualsizeButton.Click += new EventHandler(this.actualSizeButton_Click);
            this.actualsizeButton.MouseMove += new MouseEventHandler(this.Button_MouseMove);
            manager.ApplyResources(this.fitToWindowButton, "fitToWindowButton");
            this.fitToWindowButton.BackColor = System.Drawing.Color.Transparent;
            this.fitToWindowButton.Name = "fitToWindowButton";
            this.toolTip1.SetToolTip(this.fitToWindowButton, manager.GetString("fitToWindowButton.ToolTip"));
            this.fitToWindowButton.Click += new EventHandler(this.fitToWindowButton_Click);
            this.fitToWindowButton.MouseMove += new MouseEventHandler(this.Button_MouseMove);
            manager.ApplyResources(this.zoomOutButton, "zoomOutButton");
            this.zoomOutButton.BackColor = System.Drawing.Color.Transparent;
            this.zoomOutButton.Name = "zoomOutButton";
            this.toolTip1.SetToolTip(this.zoomOutButton, manager.GetString("zoomOutButton.ToolTip"));
            this.zoomOutButton.Click += new EventHandler(this.zoomOutButton_Click);
            this.zoomOutButton.MouseMove += new MouseEventHandler(this.Button_MouseMove);
            manager.ApplyResources(this.zoomInButton, "zoomInButton");
            this.zoomInButton.BackColor = System.Drawing.Color.Transparent;
            this.zoomInButton.Name = "zoomInButton";
            this.toolTip1.SetToolTip(this.zoomInButton, manager.GetString("zoomInButton.ToolTip"));
            this.zoomInButton.Click += new EventHandler(this.zoomInButton_Click);
            this.zoomInButton.MouseMove += new MouseEventHandler(this.Button_MouseMove);
            manager.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.fitHorizontal);
            this.Controls.Add(this.actualsizeButton);
            this.Controls.Add(this.fitToWindowButton);
            this.Controls.Add(this.zoomOutButton);
            this.Controls.Add(this.zoomInButton);
            this.Controls.Add(this.picturePanel);
            base.Name = "PictureTracker";
            this.MouseMove += new MouseEventHandler(this.PictureTracker_MouseMove);
            base.ResumeLayout(false);
        }

        public delegate void PictureEventHandler(PictureEvent pe);

        public delegate void PictureTrackerClosedHandler();

        /// <summary>
        /// Fractions of the thumbnail's width and height; positive values mean right and down.
        /// </summary>
        public delegate void ScrollPictureEventHandler(float xMovementRate, float yMovementRate);
    }
}
