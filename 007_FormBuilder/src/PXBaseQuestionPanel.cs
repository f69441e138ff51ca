using System.Drawing;
using System.Windows.Forms;

namespace FormBuilder
{
    /// <summary>
    /// Base of the fields the user drags about the form: a press on an edge resizes, anywhere
    /// else moves, and a release snaps the field to the 12-pixel grid. The mouse events of the
    /// field and of its direct children all drive it.
    /// </summary>
    public class PXBaseQuestionPanel : PXBaseControl
    {
        protected const int Grid = 12;
        const int Grip = 4;
        CardinalDirection direction = CardinalDirection.None;

        /// <summary>
        /// Location when the drag began.
        /// </summary>
        protected Point oldLocation;

        /// <summary>
        /// Where the mouse took hold of the field, in the field's coordinates; empty when not held.
        /// </summary>
        protected Point Offset { get; set; }
        protected bool Resizing { get; set; }
        protected bool MousePressed { get; set; }

        protected override void PostInitializeComponents()
        {
            base.PostInitializeComponents();
            ParentChanged += (sender, e) => PXParentChanged();
            Hook(this);
            foreach (Control child in Controls)
                Hook(child);
        }

        void Hook(Control control)
        {
            control.MouseDown += PXMouseDown;
            control.MouseMove += (sender, e) =>
            {
                if (Resizing)
                    ResizePXControl((Control)sender, ToField(sender, e), direction);
                else
                    MovePXControl((Control)sender, ToField(sender, e));
            };
            control.MouseUp += PXMouseUp;
        }

        Point ToField(object sender, MouseEventArgs e)
        {
            Control control = (Control)sender;
            return control == this ? e.Location : new Point(e.X + control.Left, e.Y + control.Top);
        }

        void PXMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            Point p = ToField(sender, e);
            MousePressed = true;
            Offset = p;
            oldLocation = Location;
            string edge = (p.Y < Grip ? "N" : p.Y >= Height - Grip ? "S" : "") + (p.X < Grip ? "W" : p.X >= Width - Grip ? "E" : "");
            direction = edge.Length == 0 ? CardinalDirection.None : (CardinalDirection)System.Enum.Parse(typeof(CardinalDirection), edge);
            Resizing = direction != CardinalDirection.None;
        }

        /// <summary>
        /// Called when the field is put on another parent.
        /// </summary>
        public virtual void PXParentChanged()
        {
        }

        /// <summary>
        /// Ends the drag and snaps the field to the grid.
        /// </summary>
        public virtual void PXMouseUp(object sender, MouseEventArgs e)
        {
            if (MousePressed)
                Location = new Point(Truncate(Location.X, Grid), Truncate(Location.Y, Grid));
            MousePressed = false;
            Resizing = false;
            Offset = Point.Empty;
        }

        protected int Truncate(int value, int step)
        {
            return value - value % step;
        }

        /// <summary>
        /// True when the field at location would cover another field of its parent.
        /// </summary>
        public virtual bool Overlap(Point location)
        {
            if (Parent == null)
                return false;
            Rectangle moved = new Rectangle(location, Size);
            foreach (Control control in Parent.Controls)
            {
                if (control != this && !(control is PXToolStrip) && control.Bounds.IntersectsWith(moved))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Drags the edge or corner given to the mouse, at location in the field's coordinates.
        /// </summary>
        public virtual void ResizePXControl(Control sender, Point location, CardinalDirection direction)
        {
            if (!MousePressed)
                return;
            string edge = direction.ToString();
            int dx = location.X - Offset.X, dy = location.Y - Offset.Y;
            Rectangle bounds = Bounds;
            if (edge.Contains("W")) { bounds.X += dx; bounds.Width -= dx; }
            if (edge.Contains("N")) { bounds.Y += dy; bounds.Height -= dy; }
            if (edge.Contains("E")) bounds.Width += dx;
            if (edge.Contains("S")) bounds.Height += dy;
            Bounds = bounds;
            // The field's origin stays put for east and south, so the hold moves with the mouse.
            Offset = new Point(edge.Contains("E") ? location.X : Offset.X, edge.Contains("S") ? location.Y : Offset.Y);
        }

        /// <summary>
        /// Moves the field with the mouse, at location in the field's coordinates.
        /// </summary>
        public virtual void MovePXControl(Control sender, Point location)
        {
            if (!Offset.IsEmpty && !Resizing && MousePressed)
                Location = new Point(Location.X + location.X - Offset.X, Location.Y + location.Y - Offset.Y);
        }
    }
}
