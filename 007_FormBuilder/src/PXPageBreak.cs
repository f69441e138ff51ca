using System;
using System.Drawing;
using System.Windows.Forms;

namespace FormBuilder
{
    [Serializable()]
    public class PXPageBreak : PXBaseQuestionPanel
    {
        Label _label;

        #region Constructors

        public PXPageBreak()
        {   
            InitializeComponent();
        }

        #endregion

        #region Override Methods

        protected override void PreInitializeComponents()
        {
            this.SuspendLayout();

            base.PreInitializeComponents();

            _label = new Label();
            // PXPrint finds page breaks by comparing label text with this exact string, so
            // changing it changes how pages are split.
            _label.Text = "< - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - Page Break - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - >";
            _label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 732 wide fits inside the 744-pixel panel set in InitializeComponent.
            _label.MinimumSize = new System.Drawing.Size(732, 24);

            this.ResumeLayout(false);
        }

        protected override void PostInitializeComponents()
        {
            this.SuspendLayout();

            // The label is added after the base setup, so it sits above the base's own child
            // controls.
            this.Controls.Add(_label);

            base.PostInitializeComponents();

            this.ResumeLayout(false);
        }

        #endregion

        #region Event Methods

        private void InitializeComponent()
        {
            _label.Dock = DockStyle.Fill;


            this.SuspendLayout();
            // 
            // PXPageBreak
            // 
            this.Size = new Size(744, 36);



            this.BackColor = Color.LightGray;


            this.ResumeLayout(true);
        }

        /// <summary>
        /// public implicit operator to cast PXPageBreack as a Label
        /// </summary>
        /// <param name="pxPageBreak">PXPageBreack</param>
        public static implicit operator Label(PXPageBreak pxPageBreak) { return pxPageBreak._label; }

        #endregion

        #region Methods

        public override void PXParentChanged()
        {

        }

        /// <summary>
        /// Method that handle the moving ane existence clashes.
        /// </summary>
        /// <param name="sender">Object that launches the Mouse Up event</param>
        /// <param name="e">Event class</param>
        public override void PXMouseUp(object sender, MouseEventArgs e)
        {
            Point _newLocation = this.Location;
            // The drop position snaps down to a multiple of 12, so a break released at Y=47 lands
            // at Y=36; only a change of snapped row counts as a move.
            _newLocation.Y = Truncate(this.Location.Y, Grid);
            if (_newLocation.Y != oldLocation.Y)
            {
                // A drop that would overlap a field is undone by restoring the position recorded
                // when the drag began.
                if (!Overlap(_newLocation))
                {
                    if (AttemptMove(_newLocation))
                        this.ShuffleControls(_newLocation);
                }
                else
                    this.Location = oldLocation;               
            }
            // The base handler runs last so it sees the final location, whether moved, shuffled or
            // restored.
            base.PXMouseUp(sender, e);
        }

        /// <summary>
        /// Returns true when some other control's vertical span overlaps the band the break would
        /// occupy at newLocation; only then are neighbouring fields shuffled.
        /// </summary>
        public bool AttemptMove(Point newLocation)
        {
            bool pageBreaksBelowMovedControlsExist = false;
            foreach (Control control in Parent.Controls)
            {
                // A control counts when its bottom lies below the band's top and its top lies
                // above the band's bottom, i.e. the two vertical ranges intersect.
                if (control.Bottom > newLocation.Y)
                    if ((control.Location.Y < newLocation.Y + Size.Height) && (control != this))
                    {
                        pageBreaksBelowMovedControlsExist = true;
                        break;
                    }
            }

            return pageBreaksBelowMovedControlsExist;

        }

        /// <summary>
        /// Method to move the controls below the PGB when it's moved
        /// </summary>
        /// <param name="newLocation">PGB's new location</param>
        public void ShuffleControls(Point newLocation)
        {
            // Going down
            bool goingDown = newLocation.Y > oldLocation.Y;

            // Moving down, fields that ended between the old position and the new bottom edge move
            // up by the break's height to fill the gap it left.
            if (goingDown)
            {               
                foreach (Control control in Parent.Controls)
                {
                    if (newLocation.Y + Size.Height >= control.Bottom &&
                        control.Bottom > oldLocation.Y &&
                        control != this)
                    {
                        Point auxLocation = control.Location;
                        auxLocation.Y -= Size.Height;
                        control.Location = auxLocation;
                    }
                }
            }
            // else going up
            else
            {
                // Moving up, fields whose top lies between the new position and the old one move
                // down by the break's height to make room.
                foreach (Control control in Parent.Controls)
                {
                    if (newLocation.Y <= control.Location.Y)
                    {
                        if ((control.Location.Y < oldLocation.Y) && (control != this))
                        {
                            Point auxLocation = control.Location;
                            auxLocation.Y += Size.Height;
                            control.Location = auxLocation;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Not needed members override
        /// </summary>
        /// <param name="sender">Object that launces the mouse event</param>
        /// <param name="location">Clicked location</param>
        /// <param name="direction">Resizing direction</param>
        public override void ResizePXControl(Control sender, Point location, CardinalDirection direction)
        {

        }

        /// <summary>
        /// Method to move the PXPageBreak. It automatically aligns the moved control 
        /// vertically to the middle of the page, and show a warning when it tryes to 
        /// overlap against other control.
        /// </summary>
        /// <param name="sender">Object that launches the Mouse Move event</param>
        /// <param name="location">Mouse's movement</param>
        public override void MovePXControl(Control sender, System.Drawing.Point location)
        {
            // If not selecting
            if (!Offset.IsEmpty && !Resizing && MousePressed)
            {
                // Keeps the dragged break drawn above the fields it passes over.
                BringToFront();
                Point _newLocation = this.Location;
                // The mouse delta from the grab offset moves the break vertically only; X never
                // changes.
                _newLocation.Y = _newLocation.Y + (location.Y - Offset.Y);
                if (this.Parent != null)
                {
                    // Overlap checks against the snapped current location and the recorded old
                    // location, not against this argument.
                    bool _overlap = Overlap(location);
                    // Color for background's top label on mouse actions
                    if (_overlap == false)
                    {
                        // Alpha 255 shows a free spot, alpha 50 a blocked one; only the alpha of
                        // the existing colour changes.
                        BackColor = Color.FromArgb(255, BackColor);
                        this.Cursor = Cursors.SizeAll;
                    }
                    // Can't overlap
                    else
                    {
                        BackColor = Color.FromArgb(50, BackColor);
                        this.Cursor = Cursors.No;
                    }
                    // A move that would put the top above 0 or the bottom past the parent's height
                    // is ignored, keeping the break inside the parent.
                    Location = ((_newLocation.Y < 0) ||
                                (_newLocation.Y + Size.Height > Parent.Size.Height))
                                ? this.Location : _newLocation;
                }
                else
                    Location = _newLocation;

            }
        }
		
        /// <summary>
        /// Method that checks if the PXPageBreak will overlap with another control.
        /// </summary>
        /// <param name="location"> New intended location for PXPagaBreak</param>
        /// <param name="old"> PXPagaBreak Old Location</param>
        /// <returns>Overlap</returns>
        public bool Overlap(Point location, Point old)
        {
            // Records the reference position first, since the one-argument overload compares the
            // snapped position to oldLocation.
            oldLocation = old;
            return Overlap(location);
        }

        /// <summary>
        /// Method that checks if the PXPageBreak will overlap with another control.
        /// </summary>
        /// <param name="location"> New intended location for PXPagaBreak</param>
        /// <returns>Overlap</returns>
        public override bool Overlap(Point location)
        {
            bool _overlap = false;
           
            // Uses the current snapped location, with the same 12-pixel snap as PXMouseUp, so the
            // check matches where a drop would land.
            Point snappedLocation = Location;
            snappedLocation.Y = Truncate(snappedLocation.Y, Grid);
           
            bool goingDown = snappedLocation.Y > oldLocation.Y;
            bool goingUp = snappedLocation.Y < oldLocation.Y;
            if (this.Parent != null)
            {
                foreach (Control control in Parent.Controls)
                {
                    // Going down
                    if (goingDown)
                    {   
                        // Moving down, controls that end above the old position are skipped
                        // because they are not crossed.
                        if (control.Bottom <= oldLocation.Y) //Bottom never changes
                            continue;                        //Checking to prevent overlap with controls on top of it

                        Point auxLocation = control.Location;                      
                        
                        // Controls starting below the break's new bottom, the break itself and
                        // tool strips never block.
                        if ((auxLocation.Y >= snappedLocation.Y + Size.Height) ||
                            (control == this) || (control is PXToolStrip))
                            continue;

                        // A control whose bottom, less the break height, is at or above the new
                        // top still fits above the break after the shuffle, so it does not block.
                        if (control.Bottom - Size.Height <= snappedLocation.Y)
                        {
                            continue;
                        }
                        _overlap = true;
                        break;
                    }
                    // Going up
                    else if (goingUp)
                    {   
                        // Moving up, only controls extending below the new top and starting above
                        // the old bottom are candidates; one starting above the new top blocks, as
                        // it would be split.
                        if (control.Bottom > snappedLocation.Y)
                        {
                            Point auxLocation = control.Location;
                            if (auxLocation.Y < oldLocation.Y + Size.Height &&
                                                control != this && !(control is PXToolStrip))
                            {
                                if (control.Location.Y + Size.Height < snappedLocation.Y + Size.Height)
                                {
                                    _overlap = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return _overlap;
        }

        #endregion
    }
}
