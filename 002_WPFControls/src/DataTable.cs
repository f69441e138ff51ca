/*
 * Wraps an Xceed DataGridControl (dg) in a WPF UserControl that answers a numbered, return-code
 * style table interface. Rows are Apt_info objects in the presenter's Apt_Info_View, each holding
 * one DTCell per column, and grid columns bind to Cells[i] through the item properties that
 * SetColCount and ReplicateColTo add. Most calls choose their target through an access mode,
 * DTA_ACCESS for the access position and any other value for the current one; a position outside
 * the row or column count reads as 0xFFFA, and most such calls then return without effect.
 * Per-column settings, selection and styles are kept in collections keyed by the column, row or
 * cell object, so they travel when columns or rows move. A drag overlay (dragOverlay) is filled by
 * SetData, shown by DisplayMoveApptWindow, moved, resized and edge-scrolled by its mouse handlers,
 * and ended by a double click (Dropping) or the Cancel menu (CancelAppt), each reporting to the
 * host through the DataTableMessageHandler callbacks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using WPFControls.Interfaces;
using WPFControls.Models;
using WPFControls.Presenters;
using Xceed.Wpf.DataGrid;
using System.Media;
using Xceed.Wpf.DataGrid.Views;
using Xceed.Wpf.DataGrid.Converters;


namespace WPFControls
{
    public partial class DataTable : UserControl, IDDDataTable
    {
        /// <summary>
        /// Width in pixels of the frame the overlay draws around its content; sizes and positions
        /// add or take away this once per side, and the literal 10 used throughout is both sides
        /// together.
        /// </summary>
        private const Int32 DRAGWINDOWTHICKNESS = 5;
        /// <summary>
        /// Number of pointer moves inside a left or right edge zone between two 16 px horizontal
        /// scroll steps while the overlay is dragged.
        /// </summary>
        private const Int32 DRAGMOVEDECELERATOR = 7;

        /// <summary>
        /// DTA_ACCESS picks the access position; every other mode value, DTA_CURRENT included,
        /// picks the current position.
        /// </summary>
        private const Int32 DTA_ACCESS = 0;
        private const Int32 DTA_CURRENT = 1;

        private const Int32 DTPOS_LAST = (-1);
        private const Int32 DTPOS_AFTERLAST = (-2);
        private const Int32 DTPOS_INVALID = (-3);

        /// <summary>
        /// Reads the presenter back from DataContext, which the constructor sets; if DataContext is
        /// replaced by anything else this yields null and every row operation throws.
        /// </summary>
        internal WPFControls.Presenters.DataPresenter Presenter
        {
            get { return this.DataContext as WPFControls.Presenters.DataPresenter; }
        }

        public bool CanDrag { get; set; }
        public bool CanDrop { get; set; }

        /// <summary>
        /// The MWData last passed to SetData, kept so the dragged item's data stays reachable after
        /// the overlay is built.
        /// </summary>
        public MWData DataStore { get; set; }

        /// <summary>
        /// BeginDragCallback gets a key-state mask and a packed Y*65536 + X grid point;
        /// EndDragCallback gets the drop duration in rows and the packed drop point;
        /// AbortDragCallback and SetRestoreTimerCallback get (0, 0) on cancel; SetStopTimerCallback
        /// fires when the overlay is about to be shown. A null callback is simply skipped.
        /// </summary>
        public DataTableMessageHandler BeginDragCallback;
        public DataTableMessageHandler EndDragCallback;
        public DataTableMessageHandler AbortDragCallback;
        public DataTableMessageHandler SetRestoreTimerCallback;
        public DataTableMessageHandler SetStopTimerCallback;

        /// <summary>
        /// These callbacks take no arguments, so the details of each event have to be read back
        /// afterwards through GetNotifyRow, GetNotifyCol, GetClickPos or GetNotifyMenuItem.
        /// </summary>
        public CallBackFuncs DataGridClicked;
        public CallBackFuncs CellClicked;
        public CallBackFuncs CellDblClicked;
        public CallBackFuncs ColSize;
        public CallBackFuncs VScroll;
        public CallBackFuncs HScroll;
        public CallBackFuncs SkipBackward;
        public CallBackFuncs SkipForward;
        public CallBackFuncs KillAptDtlPopup;
        public CallBackFuncs ColumnHeaderClicked;
        public CallBackFuncs ColumnHeaderDblClicked;
        public CallBackFuncs MenuItemClicked;

        public CallBackFuncs LayoutUpdatedCallback;

        /// <summary>
        /// True while the overlay is meant to be visible; SetDragging keeps it in step with showing
        /// and closing the overlay.
        /// </summary>
        protected bool Dragging { get; set; }
        /// <summary>
        /// One bit per mouse button or modifier key held, OR'ed together by
        /// DataCellMouseRightButtonDownHandler into the mask BeginDragCallback receives.
        /// </summary>
        private const UInt32 MK_LBUTTON = 0x0001;
        private const UInt32 MK_RBUTTON = 0x0002;
        private const UInt32 MK_SHIFT = 0x0004;
        private const UInt32 MK_CONTROL = 0x0008;
        private const UInt32 MK_MBUTTON = 0x0010;
        private const UInt32 MK_XBUTTON1 = 0x0020;
        private const UInt32 MK_XBUTTON2 = 0x0040;

        public event TestHandler testHandler;

        public WPFControls.Presenters.DataPresenter dataPresenter;
        private Double CurrentVerticalOffset;
        /// <summary>
        /// Holds a column index, not pixels: the column SetLeftIndex scrolled to, or the first
        /// scrolled column the scroll handler found. GetLeftIndex reports it.
        /// </summary>
        private Double CurrentHorizontalOffset;

        /// <summary>
        /// Number of columns the table treats as in use; the column accessors range-check against
        /// it and only SetColCount changes it, while the grid may hold more, hidden, columns.
        /// </summary>
        protected Int32 ColCount { get; set; }
        /// <summary>
        /// Raw backing fields: a stored value can fall out of range after columns or rows are
        /// removed, so read them through the properties, which turn such values into 0xFFFA.
        /// </summary>
        private UInt32 accessColumn;
        private UInt64 accessRow;
        private UInt32 curColumn;
        private UInt64 curRow;
        private int count;

        /* Window Dragging, Resizing */
        enum Direction
        {
            /// <summary>
            /// Edge a resize moves. North is the enum's zero value, so ResizeDirection starts as
            /// North until a button-up or double click sets None.
            /// </summary>
            North = 0,
            East,
            South,
            West,
            None
        }

        /// <summary>
        /// Resizing and WindowDragging are set on a left press that gets mouse capture and cleared
        /// on button-up, double click and SetData; at most one is set by a press.
        /// </summary>
        private Boolean Resizing, WindowDragging;
        /// <summary>
        /// Pointer offset inside the overlay at the press, taken away from later pointer positions
        /// so the overlay keeps the same grip point instead of jumping its corner to the pointer.
        /// </summary>
        private Point DragBeginPosition;
        private Direction ResizeDirection;

        /// <summary>
        /// Static, so every DataTable instance shares one count of moves made inside a horizontal
        /// edge zone.
        /// </summary>
        private static Int32 DragMoveCounter = 0;

        /// <summary>
        /// Separate window whose Left and Top are read as grid coordinates and rewritten as screen
        /// coordinates by DisplayMoveApptWindow.
        /// </summary>
        public TMoveWindow DragWindow;
        /// <summary>
        /// When false, the scroll handler snaps each horizontal scroll that is not a 16 px step to
        /// the left edge of the column under the offset.
        /// </summary>
        public Boolean SmoothScrolling;
        /// <summary>
        /// Token from Dispatcher.DisableProcessing; non-null exactly while processing is paused,
        /// and disposing it resumes processing.
        /// </summary>
        private IDisposable disableProcessing = null;
        /// <summary>
        /// Set while myGrid_ScrollChanged works on a horizontal change, so a ScrollChanged raised
        /// during that work is not handled again.
        /// </summary>
        private Boolean scrolling = false;
        public UInt32 AccessColumn
        {
            get
            {
                // Only values below ColCount read back; with ColCount 4, a stored 5 left over
                // after columns were removed reads as 0xFFFA.
                if ((accessColumn >= 0) && (accessColumn < Convert.ToUInt64(this.ColCount)))
                    return accessColumn;
                else return 0xFFFAU;
            }
            // An out-of-range value is dropped without error and the previous one stays;
            // SetCurCell re-reads the properties to find out whether its values were taken.
            set { if ((value >= 0) && (value < Convert.ToUInt64(this.ColCount))) accessColumn = value; }
        }
        public UInt64 AccessRow
        {
            get
            {
                // Bounded by the row count of the presenter's view, so deleting rows can turn a
                // stored row into 0xFFFA without the field changing.
                if (this.accessRow >= 0 && this.accessRow < Convert.ToUInt64(this.Presenter.Apt_Info_View.Count)) return accessRow;
                else return 0xFFFAU;
            }
            // Same rule as the column setters: a row at or past the row count is ignored.
            set { if (value >= 0 && value < Convert.ToUInt64(this.Presenter.Apt_Info_View.Count)) this.accessRow = value; }
        }
        public UInt32 CurColumn
        {
            get
            {
                // Same range rule as AccessColumn, against ColCount.
                if ((curColumn >= 0) && (curColumn < Convert.ToUInt64(this.ColCount)))
                    return curColumn;
                else return 0xFFFAU;
            }
            set { if ((value >= 0) && (value < Convert.ToUInt64(this.ColCount))) curColumn = value; }
        }
        public UInt64 CurRow
        {
            get
            {
                // Same range rule as AccessRow, against the view's row count.
                if (curRow >= 0 && curRow < Convert.ToUInt64(this.Presenter.Apt_Info_View.Count)) return curRow;
                else return 0xFFFAU;
            }
            set { if (value >= 0 && value < Convert.ToUInt64(this.Presenter.Apt_Info_View.Count)) curRow = value; }
        }
        public DataTable()
        {
            // Builds dg and dragOverlay from the XAML; every later line depends on those existing.
            InitializeComponent();
            // The grid is never edited in place; editing calls answer DT_NOTDONE and cells change
            // only through UpdateCell and the other setters.
            this.dg.ReadOnly = true;

            // The presenter gets this control and a new repository; the Presenter property reads
            // it back from DataContext.
            this.DataContext = new DataPresenter(this, new WPFControls.Models.DataRepository());
            // The grid shows the presenter's collection view; its columns follow the view's
            // ItemProperties, which SetColCount extends.
            this.dg.ItemsSource = this.Presenter.dataGridCollectionView;
            // ColCount is still 0 here, so both column setters ignore 0 and the column properties
            // read 0xFFFA until SetColCount runs; the row setters do the same if the view holds no
            // rows yet.
            this.CurColumn = 0;
            this.CurRow = 0;
            this.AccessColumn = 0;
            this.AccessRow = 0;

            // No drag can start until the host sets CanDrag; Dropping only closes the overlay once
            // CanDrop is set.
            this.CanDrag = false;
            this.CanDrop = false;
            this.SmoothScrolling = false;
            this.Dragging = false;

            // The DragWindow position is mapped to screen coordinates in DisplayMoveApptWindow.
            // The visible overlay itself is the ChildWindow dragOverlay.
            DragWindow = new TMoveWindow();
            // A window left open keeps a host that shuts down with its last window running.
            this.Unloaded += (sender, e) => DragWindow.Close();

            // The overlay is configured once here; SetData later fills and sizes it for each drag.
            this.InitDragWindow();
        }
        /// <summary>
        /// Turns dragOverlay into a borderless box with no close button, whose only frame is the
        /// DRAGWINDOWTHICKNESS band its own handlers use for resizing, and gives it a one-item
        /// Cancel menu.
        /// </summary>
        private void InitDragWindow()
        {
            Resizing = false;
            WindowDragging = false;

            // The window chrome is made invisible and zero-width so the edge-zone arithmetic in
            // the mouse handlers matches what is drawn.
            this.dragOverlay.CloseButtonVisibility = Visibility.Hidden;
            this.dragOverlay.BorderBrush = new SolidColorBrush(Colors.Transparent);
            this.dragOverlay.WindowBorderBrush = new SolidColorBrush(Colors.Transparent);

            this.dragOverlay.BorderThickness = new Thickness(0);
            this.dragOverlay.WindowBorderThickness = new Thickness(0);
            this.dragOverlay.WindowThickness = new Thickness(0);


            /* Attach events */
            this.dragOverlay.MouseDoubleClick += new MouseButtonEventHandler(dragOverlay_MouseDoubleClick);
            // Every mouse event on the overlay goes to these handlers, which mark them handled so
            // the grid underneath does not react too.
            this.dragOverlay.MouseRightButtonDown += new MouseButtonEventHandler(dragOverlay_MouseRightButtonDown);
            this.dragOverlay.MouseMove += new MouseEventHandler(dragOverlay_MouseMove);
            this.dragOverlay.MouseLeftButtonDown += new MouseButtonEventHandler(dragOverlay_MouseLeftButtonDown);
            this.dragOverlay.MouseLeftButtonUp += new MouseButtonEventHandler(dragOverlay_MouseLeftButtonUp);

            // No title bar, so moving the overlay is done only by the MouseMove handler.
            this.dragOverlay.WindowStyle = System.Windows.WindowStyle.None;

            /* Create Context Menu */
            this.dragOverlay.ContextMenu = new ContextMenu();

            // Choosing Cancel calls CancelAppt, which aborts the drag through AbortDragCallback.
            MenuItem cancelItem = new MenuItem { Header = "Cancel" };
            cancelItem.Click += new RoutedEventHandler(cancelItem_Click);
            this.dragOverlay.ContextMenu.Items.Add(cancelItem);
        }

        /// <summary>
        /// Ends any resize or drag and gives the mouse back, so later moves only update the hover
        /// cursor.
        /// </summary>
        private void dragOverlay_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Resizing = false;
            ResizeDirection = Direction.None;
            WindowDragging = false;
            this.dragOverlay.ReleaseMouseCapture();
        }
        /// <summary>
        /// The resize direction is chosen from the cursor that dragOverlay_MouseMove set. Edge zones are 3
        /// px bands inside the 5 px frame, for example with Height 60 the south zone is relative Y
        /// &gt; 47.
        /// </summary>
        private void dragOverlay_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The cursor MouseMove left on the overlay decides what this press does, so a press
            // over an edge resizes only after a move over that edge has set the resize cursor.
            if (this.dragOverlay.Cursor == Cursors.SizeNS)
            {
                // Relative Y is the pointer's Y minus Top minus the 5 px frame; above Height - 13
                // it is the bottom band, below 3 the top band.
                if ((Convert.ToInt32(e.MouseDevice.GetPosition(dg).Y - this.dragOverlay.Top - DRAGWINDOWTHICKNESS)) > (this.dragOverlay.Height - 10 - 3))
                    ResizeDirection = Direction.South;
                else if ((Convert.ToInt32(e.MouseDevice.GetPosition(dg).Y - this.dragOverlay.Top - DRAGWINDOWTHICKNESS)) < 3)
                    ResizeDirection = Direction.North;

                // Capture keeps MouseMove arriving when the pointer runs ahead of the edge;
                // without it Resizing stays false and nothing happens.
                if (this.dragOverlay.CaptureMouse())
                {
                    Resizing = true;
                }
            }
            else if (this.dragOverlay.Cursor == Cursors.SizeWE)
            {
                // Same test horizontally: relative X above Width - 13 is the right band, below 3
                // the left band.
                if ((Convert.ToInt32(e.MouseDevice.GetPosition(dg).X - this.dragOverlay.Left - DRAGWINDOWTHICKNESS)) > (this.dragOverlay.Width - 10 - 3))
                    ResizeDirection = Direction.East;
                else if ((Convert.ToInt32(e.MouseDevice.GetPosition(dg).X - this.dragOverlay.Left - DRAGWINDOWTHICKNESS)) < 3)
                    ResizeDirection = Direction.West;

                if (this.dragOverlay.CaptureMouse())
                {
                    Resizing = true;
                }
            }
            else
            {
                // A move starts only when the pointer's Y lies between the overlay's top and
                // bottom; X is not tested.
                if ((Convert.ToInt32(e.MouseDevice.GetPosition(dg).Y - this.dragOverlay.Top) <= this.dragOverlay.Height) && (Convert.ToInt32(e.MouseDevice.GetPosition(dg).Y - this.dragOverlay.Top) >= 0))
                {
                    Boolean cap = this.dragOverlay.CaptureMouse();

                    if (cap)
                    {
                        WindowDragging = true;
                        // Pointer position inside the overlay, in grid coordinates; MouseMove
                        // takes it away from each new pointer position.
                        DragBeginPosition = new Point(e.MouseDevice.GetPosition(dg).X - this.dragOverlay.Left, e.MouseDevice.GetPosition(dg).Y - this.dragOverlay.Top);
                        // Starts the horizontal edge-scroll count afresh for each drag.
                        DragMoveCounter = 0;
                    }
                }
            }
            // Marked handled so the press never reaches the grid and changes its current cell.
            e.Handled = true;
        }

        /// <summary>
        /// Three modes: while resizing, the captured edge follows the pointer; while dragging, the
        /// overlay follows it and scrolls the grid at its edges; otherwise only the cursor changes
        /// to show which edge band the pointer is over.
        /// </summary>
        private void dragOverlay_MouseMove(object sender, MouseEventArgs e)
        {
            if (Resizing)
            {
                // For example with Top 100 and Height 60, a pointer at Y 95 gives Height 60 - 95 +
                // 100 + 5 = 70 and Top 90, so the bottom stays at 160.
                if (ResizeDirection == Direction.North)
                {
                    // The top edge cannot come within 10 px of the bottom.
                    if (e.MouseDevice.GetPosition(dg).Y < (this.dragOverlay.Top + this.dragOverlay.Height - 10))
                    {
                        this.dragOverlay.Height = this.dragOverlay.Height - e.MouseDevice.GetPosition(dg).Y + this.dragOverlay.Top + DRAGWINDOWTHICKNESS;
                        // When the new height is below MinHeight it is raised to MinHeight and Top
                        // is left where it was, so the top edge stops moving.
                        if (this.dragOverlay.MinHeight > this.dragOverlay.Height)
                            this.dragOverlay.Height = this.dragOverlay.MinHeight;
                        else
                            this.dragOverlay.Top = e.MouseDevice.GetPosition(dg).Y - DRAGWINDOWTHICKNESS;
                    }
                }
                else if (ResizeDirection == Direction.South)
                {
                    // With Top 100, a pointer at Y 170 gives Height 170 - 100 + 5 = 75; the edge
                    // only follows once the pointer is more than 10 px below Top.
                    if (e.MouseDevice.GetPosition(dg).Y > (this.dragOverlay.Top + 10))
                    {
                        this.dragOverlay.Height = e.MouseDevice.GetPosition(dg).Y - this.dragOverlay.Top + DRAGWINDOWTHICKNESS;
                        if (this.dragOverlay.MinHeight > this.dragOverlay.Height) this.dragOverlay.Height = this.dragOverlay.MinHeight;
                    }
                }
                else if (ResizeDirection == Direction.West)
                {
                    // Mirror of the North case on the X axis: Width grows by the distance the
                    // pointer moved left and Left follows the pointer minus the frame.
                    if (e.MouseDevice.GetPosition(dg).X < (this.dragOverlay.Left + this.dragOverlay.Width - 10))
                    {
                        this.dragOverlay.Width = this.dragOverlay.Width - e.MouseDevice.GetPosition(dg).X + this.dragOverlay.Left + DRAGWINDOWTHICKNESS;
                        if (this.dragOverlay.MinWidth > this.dragOverlay.Width)
                            this.dragOverlay.Width = this.dragOverlay.MinWidth;
                        else
                            this.dragOverlay.Left = e.MouseDevice.GetPosition(dg).X - DRAGWINDOWTHICKNESS;
                    }
                }
                else if (ResizeDirection == Direction.East)
                {
                    // Mirror of the South case: Width becomes the pointer's X minus Left plus the
                    // frame.
                    if (e.MouseDevice.GetPosition(dg).X > (this.dragOverlay.Left + 10))
                    {
                        this.dragOverlay.Width = e.MouseDevice.GetPosition(dg).X - this.dragOverlay.Left + DRAGWINDOWTHICKNESS;
                        if (this.dragOverlay.MinWidth > this.dragOverlay.Width) this.dragOverlay.Width = this.dragOverlay.MinWidth;
                    }
                }

                // The label that shows the dragged text is stretched to the new size; this needs
                // the StackPanel that SetData puts in the overlay's content.
                foreach (UIElement ctrl in (this.dragOverlay.Content as StackPanel).Children)
                {
                    if (ctrl is Label)
                    {
                        (ctrl as Label).Width = this.dragOverlay.Width;
                        (ctrl as Label).Height = this.dragOverlay.Height;
                    }
                }
            }
            else if (WindowDragging)
            {
                // Keeps the grip point under the pointer.
                this.dragOverlay.Left = e.MouseDevice.GetPosition(dg).X - DragBeginPosition.X;
                this.dragOverlay.Top = e.MouseDevice.GetPosition(dg).Y - DragBeginPosition.Y;

                // Near the top edge each move event scrolls one row up, stopping at row 0; there
                // is no slowing counter vertically.
                if (this.dragOverlay.Top < DRAGWINDOWTHICKNESS)
                {
                    UInt64 unIndex;
                    // GetTopIndex reads the vertical offset as a row number, as item scrolling
                    // gives it.
                    unIndex = GetTopIndex();
                    if (unIndex >= 1) SetTopIndex(unIndex - 1);
                }
                else if ((this.dragOverlay.Top + this.dragOverlay.Height + 10) > (this.dg.ActualHeight - DRAGWINDOWTHICKNESS))
                {
                    SetTopIndex(GetTopIndex() + 1);
                }

                // At the left or right edge only every seventh move event scrolls, by 16 px:
                // fourteen moves in the zone scroll 32 px.
                if (this.dragOverlay.Left < DRAGWINDOWTHICKNESS)
                {
                    DragMoveCounter++;
                    if (DragMoveCounter >= DRAGMOVEDECELERATOR)
                    {
                        // A 16 px change reaches myGrid_ScrollChanged as SkipBackward, or as
                        // SkipForward below, unless the ScrollViewer clamps it at an end.
                        SetHorizontalOffset(GetHorizontalOffset() - 16);
                        DragMoveCounter = 0;
                    }
                }
                else if ((this.dragOverlay.Left + this.dragOverlay.Width + 10) > (this.dg.ActualWidth - DRAGWINDOWTHICKNESS))
                {
                    DragMoveCounter++;
                    if (DragMoveCounter >= DRAGMOVEDECELERATOR)
                    {
                        SetHorizontalOffset(GetHorizontalOffset() + 16);
                        DragMoveCounter = 0;
                    }
                }
            }
            else
            {
                // Hover bands use the same relative coordinate as the press; with Height 60 the
                // bottom band is relative Y 48 to 50 and the top band 0 to 2.
                if ((Convert.ToInt32(e.MouseDevice.GetPosition(dg).Y - this.dragOverlay.Top - DRAGWINDOWTHICKNESS)) > (this.dragOverlay.Height - 10 - 3) &&
                    (Convert.ToInt32(e.MouseDevice.GetPosition(dg).Y - this.dragOverlay.Top - DRAGWINDOWTHICKNESS)) <= (this.dragOverlay.Height - 10) ||
                    ((Convert.ToInt32(e.MouseDevice.GetPosition(dg).Y - this.dragOverlay.Top - DRAGWINDOWTHICKNESS)) < 3 &&
                    (Convert.ToInt32(e.MouseDevice.GetPosition(dg).Y - this.dragOverlay.Top - DRAGWINDOWTHICKNESS)) >= 0))
                {
                    this.dragOverlay.Cursor = Cursors.SizeNS;
                }
                else if ((Convert.ToInt32(e.MouseDevice.GetPosition(dg).X - this.dragOverlay.Left - DRAGWINDOWTHICKNESS)) > (this.dragOverlay.Width - 10 - 3) &&
                    (Convert.ToInt32(e.MouseDevice.GetPosition(dg).X - this.dragOverlay.Left - DRAGWINDOWTHICKNESS)) <= (this.dragOverlay.Width - 10) ||
                    ((Convert.ToInt32(e.MouseDevice.GetPosition(dg).X - this.dragOverlay.Left - DRAGWINDOWTHICKNESS)) < 3 &&
                    (Convert.ToInt32(e.MouseDevice.GetPosition(dg).X - this.dragOverlay.Left - DRAGWINDOWTHICKNESS)) >= 0))
                {
                    this.dragOverlay.Cursor = Cursors.SizeWE;
                }
                else
                {
                    // Anywhere else the arrow is shown and a press moves the overlay.
                    this.dragOverlay.Cursor = Cursors.Arrow;
                }
            }
            e.Handled = true;
        }
        /// <summary>
        /// The right button opens the Cancel menu on the overlay instead of starting a new drag on
        /// the grid below.
        /// </summary>
        private void dragOverlay_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            dragOverlay.ContextMenu.PlacementTarget = dragOverlay;
            dragOverlay.ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// A double click drops the overlay where it stands.
        /// </summary>
        private void dragOverlay_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Point PostDragPosition = dg.PointToScreen(new Point(DragWindow.Left, DragWindow.Top));
            // The value kept is the screen point of the overlay's inner corner, frame excluded.
            PostDragPosition = dragOverlay.PointToScreen(new Point(this.dragOverlay.Left + DRAGWINDOWTHICKNESS, this.dragOverlay.Top + DRAGWINDOWTHICKNESS));

            // Ends resize and move before dropping, as MouseLeftButtonUp would.
            this.dragOverlay.ReleaseMouseCapture();
            Resizing = false;
            ResizeDirection = Direction.None;
            WindowDragging = false;

            // The inner height is passed as the duration in pixels; the point is packed Y*65536 +
            // X with X moved to the inner centre. For example (200, 300) with ActualWidth 110
            // gives X 250 and 300*65536 + 250 = 19661050.
            Dropping(Convert.ToUInt32(this.dragOverlay.Height - 10), (Convert.ToInt32(PostDragPosition.Y) * 65536) + Convert.ToInt32((PostDragPosition.X + (this.dragOverlay.ActualWidth - 10) / 2)));
        }
        private void cancelItem_Click(object sender, RoutedEventArgs e)
        {
            // Same path as the overlay's Cancel item: aborts through CancelAppt with zero
            // arguments.
            CancelAppt(0, 0);
        }
        /// <summary>
        /// Registered for each column SetColCount or ReplicateColTo adds; the resized column
        /// becomes current so GetNotifyCol reports it while ColSize runs.
        /// </summary>
        private void ColumnWidthChangedHandler(object sender, EventArgs args)
        {
            Xceed.Wpf.DataGrid.Column column = sender as Xceed.Wpf.DataGrid.Column;
            dg.CurrentColumn = column;
            if (this.ColSize != null) ColSize();
        }
        public void Invalidate()
        {
            // Redraws the whole grid; the row, column and cell Invalidate calls below all come
            // here.
            dg.InvalidateVisual();
        }
        #region Member Functions

        /// <summary>
        /// With clear set, columns from index 2 on are hidden; in every row, texts from cell 2 on
        /// are emptied, and every cell, the first two included, is set to black on white.
        /// </summary>
        public long ResetData(Boolean clear)
        {
            if (clear)
            {
                foreach (Xceed.Wpf.DataGrid.Column col in this.dg.Columns)
                {
                    /* Ignore the Bin, and the first column(TIME Display)*/
                    if (this.dg.Columns.IndexOf(col) >= 2)
                    {
                        col.Visible = false;
                    }
                }
            }
            // Apt_Info_View is read through Presenter, so this walks the rows the grid shows.
            foreach (var item in Presenter.Apt_Info_View)
            {
                foreach (var cell in item.Cells)
                {
                    if (item.Cells.IndexOf(cell) >= 2) cell.SetCellText("");

                    // The default's selection colours too, which the cell template draws.
                    TagDTColor tag = TagDTColor.Default;
                    tag.BkgrdColor = System.Windows.Media.Colors.White;
                    tag.TextColor = System.Windows.Media.Colors.Black;
                    cell.SetCellColor(tag);
                }
            }
            // Always 0; nothing here reports failure.
            return 0; //Returning Zero!
        }

        public Int32 GetColCount()
        {
            return this.ColCount;
        }
        /// <summary>
        /// Raises the column count by adding item properties, or lowers it by hiding columns;
        /// properties and grid columns are never removed.
        /// </summary>
        public Int64 SetColCount(Int32 columnCount)
        {

            /* Close Dispatcher */
            DisableDispatcher();

            // Hides columns from Math.Max(2, columnCount) on, so the first two are never hidden
            // here; for example a count of 5 with 8 columns hides 5, 6 and 7. Nothing here shows
            // columns again.
            for (int i = Math.Max(2, columnCount); i < dg.Columns.Count; i++)
            {
                Xceed.Wpf.DataGrid.ColumnBase column = dg.Columns[i];
                column.Visible = false;
            }
            /* Apprarently still have columns even... */
            while (Presenter.dataGridCollectionView.ItemProperties.Count < columnCount)
            {
                int index = Presenter.dataGridCollectionView.ItemProperties.Count;
                Presenter.dataGridCollectionView.ItemProperties.Add(new DataGridItemProperty(index.ToString(), ("Cells[" + index.ToString() + "]"), typeof(DTCell)));
                // The width watch goes on the grid's last column, taken as the column the new
                // property produced; it raises ColumnWidthChangedHandler on each width change.
                DependencyPropertyDescriptor widthPropDesc = DependencyPropertyDescriptor.FromProperty(Xceed.Wpf.DataGrid.ColumnBase.WidthProperty, typeof(Xceed.Wpf.DataGrid.Column));
                widthPropDesc.AddValueChanged(dg.Columns[dg.Columns.Count - 1], new EventHandler(ColumnWidthChangedHandler));
            }
            // Set after the properties exist, so the column accessors accept values up to
            // columnCount - 1 from here on.
            this.ColCount = columnCount;

            /* Open Dispatcher */
            EnableDispatcher();
            return 0; //Return zero
        }

        /// <summary>
        /// A second call while paused does nothing, so one EnableDispatcher always resumes
        /// processing however many times this ran.
        /// </summary>
        public void DisableDispatcher()
        {
            if (disableProcessing == null)
                disableProcessing = this.Dispatcher.DisableProcessing();
        }

        /// <summary>
        /// Disposing the token resumes processing; clearing it lets DisableDispatcher pause again
        /// later.
        /// </summary>
        public void EnableDispatcher()
        {
            if (disableProcessing != null)
            {
                disableProcessing.Dispose();
                disableProcessing = null;
            }
        }

        /// <summary>
        /// Packs the column's state into bits: 0x0020 hidden, 0x0001 resizable (MinWidth differs
        /// from MaxWidth) or else 0x0002 fixed width, 0x2000 frozen. A visible, resizable, frozen
        /// column gives 0x2001; an index past the last column gives 0.
        /// </summary>
        public UInt16 GetColStyle(UInt16 aColumnNumber)
        {
            UInt16 ushResult = 0;

            if (aColumnNumber < this.dg.Columns.Count())
            {
                Xceed.Wpf.DataGrid.ColumnBase col = dg.Columns[aColumnNumber];

                if (!col.Visible)
                    ushResult |= 0x0020;
                if (col.MinWidth != col.MaxWidth)
                    ushResult |= 0x0001;
                else
                    ushResult |= 0x0002;
                var tView = dg.View as TableView;
                // Frozen means the index is below the table view's FixedColumnCount.
                if (tView != null && aColumnNumber < tView.FixedColumnCount)
                    ushResult |= 0x2000;
            }
            return ushResult;
        }
        /// <summary>
        /// Applies the bits GetColStyle reads: 0x0020 hides, 0x0001 and 0x0002 set the width
        /// limits, 0x2000 freezes. An index past the last column throws.
        /// </summary>
        public Int64 SetColStyle(UInt16 aColumnNumber, UInt16 columnStyle)
        {
            // Text is drawn untrimmed in a styled column.
            this.dg.Columns[aColumnNumber].TextTrimming = TextTrimming.None;
            if ((columnStyle & 0x0020) != 0)
                this.dg.Columns[aColumnNumber].Visible = false;
            else
                this.dg.Columns[aColumnNumber].Visible = true;
            // Resizable means limits of 0 to 10000; otherwise both limits are pinned to the
            // current actual width.
            if ((columnStyle & 0x0001) != 0)
            {
                this.dg.Columns[aColumnNumber].MaxWidth = 10000;
                this.dg.Columns[aColumnNumber].MinWidth = 0;
            }
            else
            {
                this.dg.Columns[aColumnNumber].MaxWidth = this.dg.Columns[aColumnNumber].MinWidth = this.dg.Columns[aColumnNumber].ActualWidth;
            }

            {
                // columnIndex ends as the number of visible columns up to and including this one;
                // column 3 with column 1 hidden gives 4 - 1 = 3.
                int columnIndex = aColumnNumber + 1;
                for (int i = aColumnNumber; i >= 0; i--)
                {
                    if (!dg.Columns[i].Visible)
                        columnIndex--;
                }
                TableView tView = dg.View as TableView;
                // Freezing is by position: to freeze the third visible column FixedColumnCount
                // rises to 3, freezing the two before it too; unfreezing it lowers the count to 2.
                if ((columnStyle & 0x2000) != 0)
                {
                    if (tView.FixedColumnCount < columnIndex)
                        tView.FixedColumnCount = columnIndex;
                }
                else
                {
                    if (tView.FixedColumnCount >= columnIndex)
                        tView.FixedColumnCount = Math.Max(columnIndex - 1, 0);
                }
            }

            // Runs after the 0x0001 step, so the limits the column keeps are the ones chosen here:
            // 0x0002 pins the width, otherwise it is freed.
            if ((columnStyle & 0x0002) != 0)
            {
                this.dg.Columns[aColumnNumber].MaxWidth=this.dg.Columns[aColumnNumber].MinWidth= this.dg.Columns[aColumnNumber].ActualWidth;
            }
            else
            {
                this.dg.Columns[aColumnNumber].MaxWidth = 10000;
                this.dg.Columns[aColumnNumber].MinWidth = 0;
            }
            return 0;
        }
        /// <summary>
        /// Widths are passed in units of two pixels: ActualWidth 120 gives 60, and 121 gives 60.5,
        /// which Convert.ToInt32 rounds to the even 60.
        /// </summary>
        public Int32 GetColWidth(UInt16 aColumnNumber)
        {
            if (aColumnNumber >= this.dg.Columns.Count) return 0;
            else
                return Convert.ToInt32(this.dg.Columns[aColumnNumber].ActualWidth / 2);
        }
        /// <summary>
        /// Doubles the width back into pixels: 60 becomes 120.
        /// </summary>
        public Int64 SetColWidth(UInt16 aColumnNumber, Int32 columnWidth)
        {
            // A locked column (actual, minimum and maximum width equal) gets all three set, so it
            // stays locked at the new width; any other column gets only the width.
            if (aColumnNumber >= this.dg.Columns.Count) return 0;
            else if (this.dg.Columns[aColumnNumber].ActualWidth == this.dg.Columns[aColumnNumber].MaxWidth && this.dg.Columns[aColumnNumber].ActualWidth == this.dg.Columns[aColumnNumber].MinWidth)
                this.dg.Columns[aColumnNumber].Width = this.dg.Columns[aColumnNumber].MaxWidth = this.dg.Columns[aColumnNumber].MinWidth = Convert.ToDouble(columnWidth * 2);
            else
                this.dg.Columns[aColumnNumber].Width = Convert.ToDouble(columnWidth * 2);
            return 0;
        }
        public Int64 SetColHead(UInt16 aColumnNumber, String aColumnHead)
        {
            // Indices past the last grid column are ignored; both results are 0.
            if (aColumnNumber >= this.dg.Columns.Count)
                return 0;
            else
                this.dg.Columns[aColumnNumber].Title = aColumnHead;
            return 0;
        }
        public Int64 SetColName(UInt16 aColumnNumber, String aColumnName)
        {
            // The name goes into the column's ColumnInfo, where GetColNumber looks it up.
            if (aColumnNumber >= this.dg.Columns.Count)
                return 0;
            else
                InfoOf(aColumnNumber).Name = aColumnName;
            return 0;
        }
        public UInt64 GetRowCount()
        {
            // Counts the rows of the presenter's view.
            return Convert.ToUInt64(this.Presenter.Apt_Info_View.Count());
        }
        public UInt64 GetTopIndex()
        {
            // With item scrolling the vertical offset counts rows; Convert.ToUInt64 rounds a
            // fractional offset to the nearest row, halves to even.
            var scrollViewer = GridScrollViewer();
            return Convert.ToUInt64(scrollViewer.VerticalOffset);
        }
        public Int64 SetTopIndex(UInt64 aRowNumber)
        {
            var scrollViewer = GridScrollViewer();
            // The ScrollViewer clamps an offset past the last row, so ScrollDown may ask for one
            // row too many.
            scrollViewer.ScrollToVerticalOffset(Convert.ToDouble(aRowNumber));
            return 0;
        }
        public UInt16 GetLeftIndex()
        {
            // Reports the stored column index, but never less than FixedColumnCount + 1: with two
            // frozen columns and nothing scrolled this gives 3.
            var tableView = dg.View as Xceed.Wpf.DataGrid.Views.TableView;
            return Convert.ToUInt16(Math.Max(this.CurrentHorizontalOffset, tableView.FixedColumnCount + 1));
        }
        public Int64 SetLeftIndex(UInt16 aColumnNumber)
        {
            // Turns a column number into a pixel offset: frozen columns do not scroll, so the loop
            // first steps over the first FixedColumnCount visible columns, then sums the visible
            // widths up to the target.
            ScrollViewer scrollViewer = GridScrollViewer();
            var tableView = dg.View as Xceed.Wpf.DataGrid.Views.TableView;
            Int32 offset = 0;
            Int32 i = 0;
            // For example with one frozen column and visible widths 50, 80, 80, 80,
            // SetLeftIndex(3) skips column 0, sums columns 1 and 2 to 160, and scrolls to 160.
            for (int j = 0; i < dg.Columns.Count() && j < tableView.FixedColumnCount; i++)
            {
                if (dg.Columns[i].Visible) j++;
            }
            // A column past the end is taken as the column count, which scrolls past every column.
            Int32 columnCount = aColumnNumber < dg.Columns.Count ? aColumnNumber : dg.Columns.Count;
            for (; i < columnCount; i++)
            {
                if (dg.Columns[i].Visible)
                    offset += Convert.ToInt32(dg.Columns[i].ActualWidth);
            }
            // Stored before scrolling; the scroll handler may overwrite it when the ScrollChanged
            // it causes arrives.
            CurrentHorizontalOffset = columnCount;
            scrollViewer.ScrollToHorizontalOffset(offset);
            return 0;
        }
        public UInt64 GetCurRow()
        {
            return Convert.ToUInt64(this.CurRow);
        }
        public UInt16 GetCurCol()
        {
            return Convert.ToUInt16(this.CurColumn);
        }
        public Int64 SetCurCell(UInt16 aColumnNumber, UInt64 aRowNumber)
        {
            // Each setter ignores an out-of-range value, so reading both back tells whether both
            // were taken; -4 reports a miss. A valid row with an invalid column still moves the
            // current row.
            this.CurColumn = aColumnNumber;
            this.CurRow = aRowNumber;
            if (this.CurColumn == aColumnNumber && this.CurRow == aRowNumber)
                return 0;
            else return -4;
        }
        public Int64 SetAccessPos(UInt16 aColumnNumber, UInt64 aRowNumber)
        {
            // An out-of-range column is ignored and the previous access column stays.
            this.AccessColumn = aColumnNumber;
            // 0xFFFFFFFF picks the last row (row 0 for an empty view); 0xFFFFFFFE picks the
            // position after the last, the row count.
            if (aRowNumber == 0xFFFFFFFFU) this.AccessRow = Convert.ToUInt64(Math.Max(this.Presenter.Apt_Info_View.Count - 1, 0));
            else if (aRowNumber == 0xFFFFFFFEU) this.AccessRow = Convert.ToUInt64(this.Presenter.Apt_Info_View.Count);
            else this.AccessRow = aRowNumber;

            return 0;
        }
        public Int64 ReadRow(UInt16 anAccessMode, ref Apt_info theRowData)
        {
            UInt64 uRow;

            // DTA_ACCESS reads the access row, any other mode the current row.
            if (anAccessMode == DTA_ACCESS) uRow = AccessRow;
            else uRow = CurRow;

            // 1 when the chosen row is not a row of the view; 0xFFFA lands here for any view of
            // fewer rows.
            if (uRow >= Convert.ToUInt32(this.Presenter.Apt_Info_View.Count)) return 1;

            // Hands back the row object the view holds, not a copy, so changes to it change the
            // table's row.
            theRowData = this.Presenter.Apt_Info_View[Convert.ToInt32(uRow)];

            return 0;
        }
        public Int64 InsertRow(UInt16 anAccessMode, Apt_info data)
        {
            // The mode is not read; the row always goes at the end of the view.
            this.Presenter.Apt_Info_View.Add(data);

            return 0;
        }
        public Int64 DeleteCol(UInt16 anAccessMode)
        {

            UInt32 usCol;
            // The column to delete comes from the access or current position; 0xFFFA means none is
            // set and nothing happens.
            if (anAccessMode == DTA_ACCESS) usCol = this.AccessColumn;
            else usCol = this.CurColumn;

            if (usCol == 0xFFFAU) return 0;
            // The cells after it move one place left, with their columns' settings. The last
            // column is then past the count, and hidden.
            Int32 col = Convert.ToInt32(usCol);
            foreach (Apt_info row in Presenter.Apt_Info_View)
                row.Cells.RemoveAt(col);
            // Then the last column's settings are reset to a fresh column's, and SetColCount hides
            // it as it falls past the new count.
            MoveColumnSettings(col, ColCount - 1);
            CopyColumn(new Xceed.Wpf.DataGrid.Column(), dg.Columns[ColCount - 1]);
            SetColCount(ColCount - 1);
            // The view re-reads every row so each column binding picks up the cell now at its
            // index.
            Presenter.dataGridCollectionView.Refresh();

            return 0;
        }
        public Int64 ReplicateColTo(UInt16 anAccessMode, UInt16 aNewColumnNumber)
        {

            // Adds properties until their count exceeds aNewColumnNumber + 1; with 4 properties
            // and 5 as the target, it adds indices 4, 5 and 6. ColCount is not changed.
            while (Presenter.dataGridCollectionView.ItemProperties.Count <= (aNewColumnNumber + 1))
            {
                int index = Presenter.dataGridCollectionView.ItemProperties.Count;
                // These properties are named with the "test" prefix, unlike SetColCount's plain
                // index names; each is still bound to Cells[index] and watched for width changes.
                Presenter.dataGridCollectionView.ItemProperties.Add(new DataGridItemProperty("test" + index.ToString(), ("Cells[" + index.ToString() + "]"), typeof(DTCell)));
                DependencyPropertyDescriptor widthPropDesc = DependencyPropertyDescriptor.FromProperty(Xceed.Wpf.DataGrid.ColumnBase.WidthProperty, typeof(Xceed.Wpf.DataGrid.Column));
                widthPropDesc.AddValueChanged(dg.Columns[dg.Columns.Count - 1], new EventHandler(ColumnWidthChangedHandler));
            }
            /* No way to copy a col */
            for (int i = 3; i < Presenter.dataGridCollectionView.ItemProperties.Count; i++)
            {
                dg.Columns[i].Visible = true;
            }
            return 0;
        }
        /// <summary>
        /// Reads the text at the access or current cell; when either coordinate is unset it returns
        /// 0 and leaves theCellData as it was.
        /// </summary>
        public Int64 ReadCell(UInt16 anAccessMode, ref String theCellData)
        {
            UInt32 usCol;
            UInt64 uRow;
            if (anAccessMode == DTA_ACCESS)
            {
                uRow = this.AccessRow;
                usCol = this.AccessColumn;
            }
            else
            {
                uRow = this.CurRow;
                usCol = this.CurColumn;
            }

            if (usCol == 0xFFFAU || uRow == 0xFFFAU) return 0; // 0xFFFAU here implies negative 6

            // The row must hold a cell at the column index; a row with fewer cells throws here.
            String text = this.Presenter.Apt_Info_View[Convert.ToInt32(uRow)].Cells[Convert.ToInt32(usCol)].Text;
            if (String.IsNullOrEmpty(text))
                theCellData = "";
            else
                theCellData = text;
            return 0;
        }
        /// <summary>
        /// Writes the text through SetCellText; an unset row or column makes it a no-op returning
        /// 0.
        /// </summary>
        public Int64 UpdateCell(UInt16 anAccessMode, String theCellData)
        {
            UInt32 usCol;
            UInt64 uRow;
            if (anAccessMode == DTA_ACCESS)
            {
                uRow = this.AccessRow;
                usCol = this.AccessColumn;
            }
            else
            {
                uRow = this.CurRow;
                usCol = this.CurColumn;
            }

            if (usCol == 0xFFFAU || uRow == 0xFFFAU) return 0; // 0xFFFAU here implies negative 6

            this.Presenter.Apt_Info_View[Convert.ToInt32(uRow)].Cells[Convert.ToInt32(usCol)].SetCellText(theCellData);
            return 0;
        }
        /// <summary>
        /// Fills theCellRect with the cell's position relative to this control and its rendered
        /// size; unset positions and rows without a container leave the rect untouched.
        /// </summary>
        public Int64 ReadCellRect(UInt16 anAccessMode, ref Rect theCellRect)
        {

            UInt32 usCol;
            UInt64 uRow;
            if (anAccessMode == DTA_ACCESS)
            {
                uRow = this.AccessRow;
                usCol = this.AccessColumn;
            }
            else
            {
                uRow = this.CurRow;
                usCol = this.CurColumn;
            }

            if (usCol == 0xFFFAU || uRow == 0xFFFAU) return 0; // 0xFFFAU here implies negative 6

            // The grid only has containers for rows it has realized, so a scrolled-out row gives
            // null here.
            var row = this.dg.GetContainerFromIndex(Convert.ToInt32(uRow)) as Xceed.Wpf.DataGrid.DataRow;

            if (row == null) return 0;

            var column = row.Cells[Convert.ToInt32(usCol)];


            if (column == null) return 0;
            // Translated into this control's coordinates, not the grid's or the screen's.
            Point TopMost = column.TranslatePoint(new Point(0, 0), this);
            theCellRect.X = TopMost.X;
            theCellRect.Y = TopMost.Y;
            theCellRect.Width = column.ActualWidth;
            theCellRect.Height = column.ActualHeight;

            return 0;
        }
        /// <summary>
        /// The grid's current item, set by a click or by NotifyCellAt, turned into its index in the
        /// view; 0xFFFA when no item is current.
        /// </summary>
        public UInt64 GetNotifyRow()
        {
            if (dg.CurrentItem != null)
                return Convert.ToUInt64(Presenter.Apt_Info_View.IndexOf(dg.CurrentItem as Apt_info));
            else
                return 0xfffa;
        }
        /// <summary>
        /// The current column's index; ColumnWidthChangedHandler and the header handlers set it.
        /// 0xFFFA when none is current.
        /// </summary>
        public UInt16 GetNotifyCol()
        {
            if (dg.CurrentColumn != null)
                return Convert.ToUInt16(this.dg.CurrentColumn.Index);
            else
                return 0xFFFA;
        }
        /// <summary>
        /// Colours every cell of the access or current row; an unset row does nothing.
        /// </summary>
        public Int64 SetRowColor(UInt16 anAccessMode, TagDTColor color)
        {
            UInt64 uRow;
            if (anAccessMode == DTA_ACCESS) uRow = AccessRow;
            else uRow = CurRow;
            if (uRow == 0xFFFAU) return 0;
            foreach (var cell in Presenter.Apt_Info_View[Convert.ToInt32(uRow)].Cells)
                cell.SetCellColor(color);
            return 0;
        }
        /// <summary>
        /// Colours one cell; either coordinate unset makes it a no-op.
        /// </summary>
        public Int64 SetCellColor(UInt16 anAccessMode, TagDTColor color)
        {
            UInt32 unCol;
            UInt64 uRow;
            if (anAccessMode == DTA_ACCESS)
            {
                uRow = AccessRow;
                unCol = AccessColumn;
            }
            else
            {
                uRow = CurRow;
                unCol = CurColumn;
            }
            if (unCol == 0xFFFAU || uRow == 0xFFFAU) return 0;

            Presenter.Apt_Info_View[Convert.ToInt32(uRow)].Cells[Convert.ToInt32(unCol)].SetCellColor(color);
            return 0;
        }
        /// <summary>
        /// Each cell of the row gets the default colour back.
        /// </summary>
        public Int64 ResetRowColor(UInt16 anAccessMode)
        {
            return SetRowColor(anAccessMode, TagDTColor.Default);
        }
        /// <summary>
        /// Puts back TagDTColor.Default on one cell, the colours ResetRowColor uses for a row.
        /// </summary>
        public Int64 ResetCellColor(UInt16 anAccessMode)
        {
            return SetCellColor(anAccessMode, TagDTColor.Default);
        }
        /// <summary>
        /// Applies the font to the grid itself; cells without their own font inherit it.
        /// </summary>
        public Int64 SetDTFont(System.Drawing.Font Font)
        {
            new TagDTFont(Font).ApplyTo(this.dg);
            return 0;
        }
        /// <summary>
        /// Clearing the grid's local values lets the inherited or styled font apply again.
        /// </summary>
        public Int64 ResetDTFont()
        {
            this.dg.ClearValue(FontFamilyProperty);
            this.dg.ClearValue(FontSizeProperty);
            this.dg.ClearValue(FontStyleProperty);
            this.dg.ClearValue(FontWeightProperty);
            return 0;
        }
        /// <summary>
        /// Height of the chosen row's rendered container; if that row is not realized, the height
        /// of the first realized row stands in, and 0 when none is realized.
        /// </summary>
        public Int32 GetRowHeight(UInt16 anAccessMode)
        {
            UInt64 uRow;
            if (anAccessMode == DTA_ACCESS) uRow = AccessRow;
            else uRow = CurRow;
            if (uRow == 0xFFFAU) return 0;
            var row = this.dg.GetContainerFromIndex(Convert.ToInt32(uRow)) as Xceed.Wpf.DataGrid.DataRow;

            if (row != null)
            {
                return Convert.ToInt32(row.ActualHeight);
            }
            else
            {
                // Walks the rows from the top until one has a container; each lookup is a call
                // into the grid.
                for (uRow = 0; uRow < Convert.ToUInt64(this.Presenter.Apt_Info_View.Count); uRow++)
                {
                    row = this.dg.GetContainerFromIndex(Convert.ToInt32(uRow)) as Xceed.Wpf.DataGrid.DataRow;
                    if (row != null) return Convert.ToInt32(row.ActualHeight);
                }
            }
            return 0;
        }
        /// <summary>
        /// Accepts and ignores the template; always 0.
        /// </summary>
        public Int64 SetColorTemplate(UInt16 type, TagDTColor color)
        {
            return 0;
        }
        #endregion

        /// <summary>
        /// Hooks myGrid_ScrollChanged so scrolling updates CurrentHorizontalOffset and raises the
        /// scroll callbacks; each call adds another subscription.
        /// </summary>
        public void SchedulerDataTableInit()
        {

            // The template must already be applied, since the ScrollViewer is looked up inside it.
            var scrollViewer = GridScrollViewer();

            /* Required to calculate offset etc.*/
            scrollViewer.ScrollChanged += new ScrollChangedEventHandler(this.myGrid_ScrollChanged);


        }
        /// <summary>
        /// Sets up a title row that scrolls only through code: item scrolling, no horizontal bar
        /// and no frozen columns.
        /// </summary>
        public void WkDayTitleDataTableInit()
        {
            var scrollViewer = GridScrollViewer();

            scrollViewer.CanContentScroll = true;
            scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;

            Xceed.Wpf.DataGrid.Views.TableView tableView = this.dg.View as Xceed.Wpf.DataGrid.Views.TableView;
            /* 0 because we dont want any frozen columns to their separate scrolling regions*/
            tableView.FixedColumnCount = 0;
        }
        /// <summary>
        /// Horizontal offsets here are in pixels, unlike GetLeftIndex's column numbers.
        /// </summary>
        public Double GetHorizontalOffset()
        {
            var scrollViewer = GridScrollViewer();
            return scrollViewer.HorizontalOffset;
        }
        public void SetHorizontalOffset(Double offset)
        {
            var scrollViewer = GridScrollViewer();
            scrollViewer.ScrollToHorizontalOffset(offset);
            // The scroll only takes effect in a layout pass; running layout now lets a
            // GetHorizontalOffset right after see the new offset.
            this.UpdateLayout();
        }
        public Double GetVerticalOffset()
        {
            var scrollViewer = GridScrollViewer();
            return scrollViewer.VerticalOffset;
        }
        /// <summary>
        /// Pixels with pixel scrolling, rows with item scrolling.
        /// </summary>
        public void SetVerticalOffset(Double offset)
        {
            var scrollViewer = GridScrollViewer();
            scrollViewer.ScrollToVerticalOffset(offset);
        }
        /// <summary>
        /// A thumb on a cell's right edge resizes its column directly; its Tag is expected to hold
        /// the DataCell. The width never drops below 3 px: 100 with a change of -120 gives 3.
        /// </summary>
        private void CellRightThumbDragDelta(Object sender, DragDeltaEventArgs e)
        {
            Thumb thumb = sender as Thumb;
            if (thumb != null)
            {
                Xceed.Wpf.DataGrid.DataCell col = thumb.Tag as Xceed.Wpf.DataGrid.DataCell;
                if (col != null)
                {

                    col.ParentColumn.Width = Math.Max(col.ParentColumn.ActualWidth + e.HorizontalChange, 3);
                }
            }
        }
        /// <summary>
        /// Shows the resize cursor only on resizable columns, the MinWidth-differs-from-MaxWidth
        /// rule GetColStyle reports as 0x0001.
        /// </summary>
        private void CellRightThumbMouseEnter(Object sender, MouseEventArgs e)
        {
            Thumb thumb = sender as Thumb;
            if (thumb != null)
            {
                Xceed.Wpf.DataGrid.DataCell col = thumb.Tag as Xceed.Wpf.DataGrid.DataCell;
                if (col != null)
                {
                    /* Disallow if column is not resizeable */
                    if (col.ParentColumn.MinWidth != col.ParentColumn.MaxWidth)
                        this.Cursor = Cursors.SizeWE;
                }
            }
        }
        private void CellRightThumbMouseLeave(Object sender, MouseEventArgs e)
        {
            // Puts the control's cursor back whatever it was before the thumb changed it.
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Index just past the column whose right edge first passes the largest horizontal offset.
        /// With no frozen columns, six 100 px columns, extent 600 and viewport 250, the limit is
        /// 350 and the sums 100, 200, 300, 400 stop at 4.
        /// </summary>
        public Int32 StopScrollCol()
        {
            var scrollViewer = GridScrollViewer();
            var tableView = dg.View as Xceed.Wpf.DataGrid.Views.TableView;

            Int32 finalValue = 0, i = 0, j = 0;
            // Frozen columns stay in view, so they are stepped over before summing.
            for (; i < dg.Columns.Count() && j < tableView.FixedColumnCount; i++)
            {
                if (dg.Columns[i].Visible) j++;
            }
            for (; i < dg.Columns.Count() && finalValue <= Convert.ToInt32(scrollViewer.ExtentWidth - scrollViewer.ViewportWidth); i++)
            {
                if (dg.Columns[i].Visible)
                    finalValue += Convert.ToInt32(dg.Columns[i].ActualWidth);
            }
            return i;
        }
        /// <summary>
        /// Raises VScroll on vertical change; for horizontal change it finds the column at the
        /// offset, stores it in CurrentHorizontalOffset, and raises SkipForward or SkipBackward for
        /// a 16 px step or HScroll for anything else.
        /// </summary>
        protected void myGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            var tableView = dg.View as Xceed.Wpf.DataGrid.Views.TableView;
            Int32 finalValue = 0, i = 0, j = 0;
            if (e.VerticalChange != 0 && this.VScroll != null) VScroll();

            if (e.HorizontalChange != 0 && !scrolling)
            {
                scrolling = true;
                // A change of exactly 16 px is the step ScrollLeft, ScrollRight and the drag's
                // edge scrolling take.
                if (e.HorizontalChange == 16)
                {
                    for (; i < dg.Columns.Count() && j < tableView.FixedColumnCount; i++)
                    {
                        if (dg.Columns[i].Visible) j++;
                    }
                    // Measured at the offset before the step (offset minus change), after stepping
                    // over the frozen columns.
                    for (; i < dg.Columns.Count() && finalValue <= Convert.ToInt32(e.HorizontalOffset - e.HorizontalChange); i++)
                    {
                        if (dg.Columns[i].Visible)
                            finalValue += Convert.ToInt32(dg.Columns[i].ActualWidth);
                    }
                    // The loop ends one past the column whose right edge went beyond the offset,
                    // hence i - 1.
                    CurrentHorizontalOffset = i - 1;
                    if (this.SkipForward != null) SkipForward();
                    scrolling = false;
                    return;
                }
                else if (e.HorizontalChange == -16)
                {
                    for (; i < dg.Columns.Count() && j < tableView.FixedColumnCount; i++)
                    {
                        if (dg.Columns[i].Visible) j++;
                    }
                    for (; i < dg.Columns.Count() && finalValue <= Convert.ToInt32(e.HorizontalOffset - e.HorizontalChange); i++)
                    {
                        if (dg.Columns[i].Visible)
                            finalValue += Convert.ToInt32(dg.Columns[i].ActualWidth);
                    }
                    CurrentHorizontalOffset = i - 1;
                    if (this.SkipBackward != null) SkipBackward();
                    scrolling = false;
                    return;
                }
                else
                {
                    for (; i < dg.Columns.Count() && j < tableView.FixedColumnCount; i++)
                    {
                        if (dg.Columns[i].Visible) j++;
                    }
                    // Widths 100 each and offset 250: sums run 100, 200, 300 and stop with i = 3,
                    // so column 2 is the one under the offset.
                    for (; i < dg.Columns.Count() && finalValue <= Convert.ToInt32(e.HorizontalOffset); i++)
                    {
                        if (dg.Columns[i].Visible)
                            finalValue += Convert.ToInt32(this.dg.Columns[i].ActualWidth);
                    }
                    CurrentHorizontalOffset = i - 1;
                    // Snapping: finalValue is column i - 1's right edge; taking its width off
                    // gives its left edge, 300 - 100 = 200 in the example above.
                    if (!SmoothScrolling)
                    {
                        // At the far right the width is not taken off, so the request goes to the
                        // column's right edge and the ScrollViewer clamps it to the end.
                        if (e.HorizontalOffset + e.ViewportWidth < e.ExtentWidth && e.HorizontalChange != 16)
                            finalValue -= Convert.ToInt32(this.dg.Columns[i - 1].ActualWidth);

                        // The snap raises another ScrollChanged later; that pass finds the offset
                        // on a column edge and asks for the same offset again, so it settles.
                        GridScrollViewer().ScrollToHorizontalOffset(finalValue);

                    }
                    if (this.HScroll != null) HScroll();
                    scrolling = false;
                }
            }
        }
        /// <summary>
        /// Re-shows the overlay by closing and opening it, only while a drag is on.
        /// </summary>
        public void RedrawDDWindow()
        {
            if (Dragging)
            {
                this.dragOverlay.Close();
                this.dragOverlay.Show();
            }
        }
        /// <summary>
        /// Closes the overlay but leaves Dragging set, so RedrawDDWindow can bring it back.
        /// </summary>
        public void HideDDWindow()
        {
            this.dragOverlay.Close();
        }
        /// <summary>
        /// Closes the overlay and clears every drag flag; a new drag needs CanDrag set again.
        /// </summary>
        public void KillDDWindow()
        {
            this.dragOverlay.Close();
            Dragging = false;
            CanDrag = false;
            CanDrop = false;
        }
        /// <summary>
        /// Single place that keeps Dragging and the overlay's visibility in step.
        /// </summary>
        public void SetDragging(Boolean Val)
        {
            this.Dragging = Val;

            if (Dragging) this.dragOverlay.Show();
            else if (!Dragging) this.dragOverlay.Close();
        }
        /// <summary>
        /// Redraws the overlay only while dragging; erase is not read.
        /// </summary>
        public void InvalidateDDWindow(Boolean erase = true)
        {
            if (this.Dragging)
                this.dragOverlay.InvalidateVisual();
        }
        /// <summary>
        /// A right press on a cell ends any drag in progress and asks the host, through
        /// BeginDragCallback, to start one at the pressed point.
        /// </summary>
        private void DataCellMouseRightButtonDownHandler(object sender, MouseEventArgs e)
        {
            if (this.Dragging)
            {
                this.SetDragging(false);
            }

            if (BeginDragCallback != null)
            {
                Point pos = e.MouseDevice.GetPosition(dg);
                UInt32 mKeys = 0x0000;
                // Mouse buttons come from the event, Ctrl and Shift from the keyboard; left button
                // plus Ctrl gives 0x0001 | 0x0008 = 0x0009.
                mKeys |= (e.LeftButton == MouseButtonState.Pressed ? MK_LBUTTON : 0x0000);
                mKeys |= (e.MiddleButton == MouseButtonState.Pressed ? MK_MBUTTON : 0x0000);
                mKeys |= (e.RightButton == MouseButtonState.Pressed ? MK_RBUTTON : 0x0000);
                mKeys |= (e.XButton1 == MouseButtonState.Pressed ? MK_XBUTTON1 : 0x0000);
                mKeys |= (e.XButton2 == MouseButtonState.Pressed ? MK_XBUTTON2 : 0x0000);
                mKeys |= (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl) ? MK_CONTROL : 0x0000);
                mKeys |= (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) ? MK_SHIFT : 0x0000);

                // Packed as Dropping and GetClickPos pack points: Y*65536 + X in grid coordinates.
                BeginDragCallback(mKeys, Convert.ToInt32(pos.Y) * 65536 + Convert.ToInt32(pos.X));
            }
            // If the callback left a drag showing while CanDrag is set, the overlay is closed
            // again here.
            if (CanDrag && this.Dragging)
            {
                this.SetDragging(false);
            }
        }

        #region Overriden from v11
        /// <summary>
        /// Walks up the visual tree from the parent of current; current itself is never tested.
        /// Null when no ancestor has the type.
        /// </summary>
        public static T GetParentOfType<T>(DependencyObject current) where T : DependencyObject
        {
            for (DependencyObject parent = VisualTreeHelper.GetParent(current); parent != null; parent = VisualTreeHelper.GetParent(parent))
            {
                T parentOfType = parent as T;
                if (parentOfType != null)
                    return parentOfType;
            }
            return null;
        }
        #endregion


        private void DataCellMouseLeftButtonUpHandler(object sender, RoutedEventArgs e)
        {
            // A release over a scroll bar inside the grid is swallowed and not reported as a cell
            // click.
            var ParentScrollViewerVisible = GetParentOfType<ScrollBar>(e.OriginalSource as DependencyObject);
            if (ParentScrollViewerVisible != null)
            {
                e.Handled = true;
                return;
            }
            if (this.CellClicked != null) this.CellClicked();
        }

        private void DataCellMouseDoubleClickHandler(object sender, MouseButtonEventArgs e)
        {
            // Only double clicks of the left button count.
            if (e.ChangedButton != MouseButton.Left)
                return;
            var ParentScrollViewerVisible = GetParentOfType<ScrollBar>(e.OriginalSource as DependencyObject);
            if (ParentScrollViewerVisible != null)
            {
                e.Handled = true;
                return;
            }
            if (this.CellDblClicked != null) this.CellDblClicked();
        }
        private void DataGridControlPreviewMouseLeftButtonDownHandler(object sender, RoutedEventArgs e)
        {
            // Preview stage, so the host hears of the press before the grid acts on it.
            if (this.DataGridClicked != null) this.DataGridClicked();
        }
        private void ColumnManagerCellPreviewMouseLeftButtonDownHandler(object sender, RoutedEventArgs e)
        {
            var column = sender as Xceed.Wpf.DataGrid.ColumnManagerCell;
            // A press within 5 px of either header edge is left to the grid, which uses it for
            // column resizing.
            bool onColumnEdge = (Mouse.GetPosition(column).X < 5 || Mouse.GetPosition(column).X > column.ActualWidth - 5);
            if (!onColumnEdge)
            {
                // Everywhere else the grid does not see the press; the column only becomes current
                // and the click is reported.
                e.Handled = true;
                if (column != null)
                {
                    dg.CurrentColumn = column.ParentColumn;
                }
                if (e is MouseButtonEventArgs)
                {
                    // ClickCount tells single from double clicks; a third click raises neither
                    // callback.
                    if ((e as MouseButtonEventArgs).ClickCount == 1)
                    {
                        if (this.ColumnHeaderClicked != null) this.ColumnHeaderClicked();
                    }
                    else if ((e as MouseButtonEventArgs).ClickCount == 2)
                    {
                        if (this.ColumnHeaderDblClicked != null) this.ColumnHeaderDblClicked();
                    }
                }
            }
        }
        /// <summary>
        /// A right press on a header makes its column current and is reported as a plain header
        /// click.
        /// </summary>
        private void ColumnManagerCellMouseRightButtonDownHandler(object sender, MouseEventArgs e)
        {
            var column = sender as Xceed.Wpf.DataGrid.ColumnManagerCell;
            if (column != null)
            {
                dg.CurrentColumn = column.ParentColumn;
            }
            if (this.ColumnHeaderClicked != null) this.ColumnHeaderClicked();
        }
        /// <summary>
        /// Duration is rounded to whole rows using the height of the current row (of the first
        /// realized row when it is off screen). For example, 45 px with 20 px rows gives 2.75,
        /// truncated to 2. With no row realized the row height is 0 and the division gives
        /// infinity.
        /// </summary>
        public void Dropping(UInt32 wParam, Int64 lParam)
        {
            // wParam is the overlay's inner height in pixels, as the double click passes it.
            UInt32 usDuration = wParam; /* ( in pixel) */
            UInt32 usVertFactor = Convert.ToUInt32(GetRowHeight(DTA_CURRENT)); /* ie Row Height */
            // Adding 0.5 before the cast rounds the row count to nearest.
            UInt32 unDuration = (UInt32)(((float)usDuration / (float)usVertFactor) + 0.5);

            // Unpacks with % and / as the point was packed: 19661050 gives X 250 and Y 300. This
            // only holds for non-negative coordinates.
            Point DropPointInGrid = dg.PointFromScreen(new Point(lParam % 65536, lParam / 65536));
            // Repacked in grid coordinates, the form EndDragCallback and SetRestoreTimerCallback
            // receive.
            Int64 lDropPoint = Convert.ToInt32(DropPointInGrid.Y) * 65536 + Convert.ToInt32(DropPointInGrid.X);
            if (Dragging)
            {
                // Nothing is reported unless the overlay is in a drag.
                if (this.EndDragCallback != null) this.EndDragCallback(unDuration, lDropPoint);

                if (this.SetRestoreTimerCallback != null) this.SetRestoreTimerCallback(wParam, lDropPoint);

                // The overlay is removed only when the host has allowed a drop; otherwise it stays
                // for another try.
                if (this.CanDrop)
                {
                    this.KillDDWindow();

                }
            }
        }
        /// <summary>
        /// Maps DragWindow's grid position to the screen, makes the overlay at least one row tall
        /// plus its frames, and shows it only if CanDrag is set. Does nothing while a drag is
        /// already on; always returns 1.
        /// </summary>
        public Int64 DisplayMoveApptWindow(UInt32 wParam, Int64 lParam)
        {
            if (!this.Dragging)
            {
                if (SetStopTimerCallback != null) SetStopTimerCallback(0, 0);
                // DragWindow's Left and Top are grid coordinates before this line and screen
                // coordinates after it.
                Point MappedPoint = dg.PointToScreen(new Point(DragWindow.Left, DragWindow.Top));
                DragWindow.Left = MappedPoint.X;
                DragWindow.Top = MappedPoint.Y;

                // Uses the access row's height, or the first realized row's when that row has no
                // container.
                this.dragOverlay.MinHeight = GetRowHeight(DTA_ACCESS) + 10;
                this.SetDragging(CanDrag);
            }
            return 1;
        }
        /// <summary>
        /// Tells the host the drag was aborted and to restore, both with zeros, then leaves the
        /// overlay shown if CanDrag is set or closes it if not.
        /// </summary>
        public void CancelAppt(UInt32 wParam, Int64 lParam)
        {
            if (this.Dragging)
            {
                if (this.AbortDragCallback != null)
                    this.AbortDragCallback(0, 0);
                if (this.SetRestoreTimerCallback != null)
                    this.SetRestoreTimerCallback(0, 0);
                SetDragging(this.CanDrag);
            }
        }



        /// <summary>
        /// Builds the overlay for one dragged item: colour from HatchColour, size and place from
        /// DS.Size with the frame added around it, a label with DS's strings in DS's font, and a
        /// drop shadow of DS.ShadowDepth.
        /// </summary>
        public void SetData(MWData DS)
        {
            // Any resize or drag state from an earlier item is dropped.
            Resizing = false;
            WindowDragging = false;

            this.DragWindow.SetData(DS);
            this.dragOverlay.WindowBackground = new SolidColorBrush(Colors.Transparent);
            this.dragOverlay.Background = new SolidColorBrush(DS.HatchColour);
            this.dragOverlay.BorderBrush = new SolidColorBrush(Colors.Transparent);
            this.dragOverlay.MinWidth = 60;
            // The frame adds 10 px; a 40 px item gives 50, raised below to the 60 px MinWidth.
            this.dragOverlay.Width = DS.Size.Width + 10;

            if (this.dragOverlay.Width < this.dragOverlay.MinWidth) this.dragOverlay.Width = this.dragOverlay.MinWidth;

            // The shadow depth is taken off the height, since the shadow is drawn by the effect,
            // and the two frames are added.
            this.dragOverlay.Height = DS.Size.Height - DS.ShadowDepth + 10;
            // The frame sits 5 px outside the item's rectangle, so its content lines up with the
            // item.
            this.dragOverlay.Left = DS.Size.Left - DRAGWINDOWTHICKNESS;
            this.dragOverlay.Top = DS.Size.Top - DRAGWINDOWTHICKNESS;

            Label l = new Label();
            l.HorizontalAlignment = HorizontalAlignment.Left;
            l.Width = this.dragOverlay.Width;
            l.Height = this.dragOverlay.Height;
            l.Padding = new Thickness(0);
            l.Margin = new Thickness(0);
            l.Background = new SolidColorBrush(Colors.Transparent);
            new TagDTFont(DS.DTFont).ApplyTo(l);
            // A dark hatch, mean of R, G and B below 85, gets white text: (40, 60, 90) averages
            // 63.
            if ((DS.HatchColour.R + DS.HatchColour.G + DS.HatchColour.B) / 3 < 85)
                l.Foreground = new SolidColorBrush(Colors.White);
            else
                l.Foreground = new SolidColorBrush(Colors.Black);

            String text = "";
            // The first NumStrings strings, one per line.
            for (int i = 0; i < DS.NumStrings; i++)
            {
                if (i > 0) text += '\n';
                text += DS.Strings[i];
            }
            l.Content = text;
            var stack = new StackPanel { Orientation = Orientation.Vertical, Margin = new Thickness(0), Background = new SolidColorBrush(Colors.Transparent) };
            stack.Children.Add(l);
            this.dragOverlay.Content = stack;
            // Replaces any earlier effect on the overlay.
            this.dragOverlay.Effect = new DropShadowEffect { ShadowDepth = DS.ShadowDepth };
            this.DataStore = DS;
        }

        #region Contract members on the grid's state

        /// <summary>
        /// Returned, as ReadRow returns when it reads nothing, by the calls that cannot do their
        /// work here: the Gets whose argument is passed by value and so cannot carry a value back,
        /// the calls taking Win32 handles or pointers or the configuration records (which hold no
        /// fields), the SQL link, editing and its drop-down list (the grid is read-only), and what
        /// the grid neither shows nor reads back: row labels, formats, flag strings, a top pane.
        /// </summary>
        private const Int64 DT_NOTDONE = 1;

        /// <summary>
        /// What a column keeps beyond the grid's own column; it moves and goes with the column.
        /// </summary>
        private class ColumnInfo
        {
            /// <summary>
            /// Type, Datalen, Extra1, Extra2, EditStyle and List are only stored and returned;
            /// DefVal fills new rows in NewRow, and Name is matched by GetColNumber. Name starts
            /// null, so GetColNumber(null) finds the first column never named.
            /// </summary>
            public UInt16 Type, Datalen;
            public UInt32 Extra1, Extra2, EditStyle;
            public String List = "", DefVal = "", Name;
        }

        /// <summary>
        /// One sort key; ascending and case-sensitive unless set otherwise.
        /// </summary>
        private class SortRule
        {
            public UInt16 Col;
            public Boolean Asc = true, CaseI;
        }

        /// <summary>
        /// Keyed by the grid column object; CopyColumn and MoveColumnSettings move entries between
        /// columns as their cells move.
        /// </summary>
        private readonly Dictionary<Xceed.Wpf.DataGrid.ColumnBase, ColumnInfo> columnInfo = new Dictionary<Xceed.Wpf.DataGrid.ColumnBase, ColumnInfo>();
        /// <summary>
        /// Keyed by row object, so selection follows a row through moves and sorts; a row replaced
        /// by UpdateRow is not in it.
        /// </summary>
        private readonly HashSet<Apt_info> selectedRows = new HashSet<Apt_info>();
        /// <summary>
        /// Keyed by column object; CopyColumn carries membership along with the column's other
        /// settings.
        /// </summary>
        private readonly HashSet<Xceed.Wpf.DataGrid.ColumnBase> selectedCols = new HashSet<Xceed.Wpf.DataGrid.ColumnBase>();
        /// <summary>
        /// Styles are keyed by object and read back by GetRowStyle and GetCellStyle; a missing
        /// entry reads as 0.
        /// </summary>
        private readonly Dictionary<Apt_info, UInt16> rowStyles = new Dictionary<Apt_info, UInt16>();
        private readonly Dictionary<DTCell, UInt16> cellStyles = new Dictionary<DTCell, UInt16>();
        /// <summary>
        /// Sorted by key number, so SortTable applies key 0 first and then the others in rising
        /// order, gaps included.
        /// </summary>
        private readonly SortedDictionary<Int32, SortRule> sortRules = new SortedDictionary<Int32, SortRule>();
        /// <summary>
        /// Virtual key per edit action, only stored and returned.
        /// </summary>
        private readonly Dictionary<Int32, UInt16> editKeys = new Dictionary<Int32, UInt16>();
        /// <summary>
        /// 0xFFFA means no anchor yet, and the range calls then use only the given end.
        /// </summary>
        private UInt64 rowSelAnchor = 0xFFFAU;
        private UInt16 colSelAnchor = 0xFFFA;
        /// <summary>
        /// Stored values the interface reads back; nothing in the grid acts on them.
        /// </summary>
        private Int32 charSelFirst, charSelLast, notifyMenuItem, accessPane;
        private UInt32 wndStyle, extWndStyle, threeDEffect, listNumItems;
        private UInt16 fixedHeight, vertAlign, keyCode;
        private Boolean endEditOnFocus;
        /// <summary>
        /// Kept because the brush SetGridColor builds is not read back.
        /// </summary>
        private System.Windows.Media.Color gridColor = Colors.Black;

        /// <summary>
        /// DTA_ACCESS picks the access row, any other mode the current row; either can be 0xFFFA.
        /// </summary>
        private UInt64 RowOf(UInt16 anAccessMode)
        {
            return anAccessMode == DTA_ACCESS ? AccessRow : CurRow;
        }

        private UInt32 ColOf(UInt16 anAccessMode)
        {
            return anAccessMode == DTA_ACCESS ? AccessColumn : CurColumn;
        }

        /// <summary>
        /// The grid's ScrollViewer, named PART_ScrollViewer in its template; the template has to be
        /// applied before any caller uses this.
        /// </summary>
        private ScrollViewer GridScrollViewer()
        {
            return (ScrollViewer)dg.Template.FindName("PART_ScrollViewer", dg);
        }

        /// <summary>
        /// Creates an empty ColumnInfo on first use, so even the Get calls add an entry for the
        /// column.
        /// </summary>
        private ColumnInfo InfoOf(Int32 aColumnNumber)
        {
            ColumnInfo info;
            if (!columnInfo.TryGetValue(dg.Columns[aColumnNumber], out info))
                columnInfo[dg.Columns[aColumnNumber]] = info = new ColumnInfo();
            return info;
        }

        /// <summary>
        /// Gives the grid column to the settings kept per column of the column from: title, width,
        /// visibility, ColumnInfo and selection. The grid's columns stay in place, each bound to
        /// Cells[i] by its index, so when cells move to other columns these go with them.
        /// </summary>
        private void CopyColumn(Xceed.Wpf.DataGrid.ColumnBase from, Xceed.Wpf.DataGrid.ColumnBase to)
        {
            // Copies settings, not cells; the ColumnInfo object itself is shared by both columns
            // afterwards, not duplicated.
            to.Title = from.Title;
            to.MinWidth = from.MinWidth;
            to.MaxWidth = from.MaxWidth;
            to.Width = from.Width;
            to.Visible = from.Visible;
            ColumnInfo info;
            if (columnInfo.TryGetValue(from, out info)) columnInfo[to] = info;
            else columnInfo.Remove(to);
            if (selectedCols.Contains(from)) selectedCols.Add(to);
            else selectedCols.Remove(to);
        }

        /// <summary>
        /// Moves the settings of column from to column to; those of the columns between move one
        /// place towards from.
        /// </summary>
        private void MoveColumnSettings(Int32 from, Int32 to)
        {
            // Moving 1 to 3: 1's settings are saved, 1 takes 2's, 2 takes 3's, and 3 takes the
            // saved ones; 3 to 1 runs the same steps the other way.
            Xceed.Wpf.DataGrid.Column moved = new Xceed.Wpf.DataGrid.Column();
            CopyColumn(dg.Columns[from], moved);
            for (Int32 step = from < to ? 1 : -1, i = from; i != to; i += step)
                CopyColumn(dg.Columns[i + step], dg.Columns[i]);
            CopyColumn(moved, dg.Columns[to]);
            // The scratch column is dropped from both collections so they hold only real grid
            // columns.
            columnInfo.Remove(moved);
            selectedCols.Remove(moved);
        }

        /// <summary>
        /// A row with a cell for each column, holding the column's default value.
        /// </summary>
        private Apt_info NewRow()
        {
            // One cell per column in use; past the grid's last column a cell starts empty.
            Apt_info row = new Apt_info();
            for (int i = 0; i < ColCount; i++)
            {
                DTCell cell = new DTCell();
                cell.SetCellText(i < dg.Columns.Count ? InfoOf(i).DefVal : "");
                row.Cells.Add(cell);
            }
            return row;
        }

        /// <summary>
        /// The grid's rendered size, in the grid's own coordinates.
        /// </summary>
        public Rect GetClientRect()
        {
            return new Rect(0, 0, dg.ActualWidth, dg.ActualHeight);
        }

        /// <summary>
        /// The Win32 mouse messages a host forwards give the same notifications as the grid's own
        /// mouse events; the point is in grid coordinates.
        /// </summary>
        public void EvRButtonDown(int modKeys, System.Drawing.Point point)
        {
            // modKeys is passed on as the mask; unlike the cell handler, an ongoing drag is not
            // ended first.
            if (BeginDragCallback != null) BeginDragCallback(Convert.ToUInt32(modKeys), point.Y * 65536 + point.X);
        }

        public void EvLButtonDown(int modKeys, System.Drawing.Point point)
        {
            // Makes the cell under the point current before reporting, so GetNotifyRow and
            // GetNotifyCol describe the pressed cell.
            NotifyCellAt(point);
            if (this.DataGridClicked != null) this.DataGridClicked();
        }

        public void EvLButtonUp(int modKeys, System.Drawing.Point point)
        {
            // Same as EvLButtonDown, reported as a cell click.
            NotifyCellAt(point);
            if (this.CellClicked != null) this.CellClicked();
        }

        /// <summary>
        /// Makes the cell at the point the grid's current one, which GetNotifyRow and GetNotifyCol
        /// report, as a click on it does.
        /// </summary>
        private void NotifyCellAt(System.Drawing.Point point)
        {
            // Does nothing where no DataCell is under the point, such as a header or empty area,
            // leaving the current cell as it was.
            HitTestResult hit = VisualTreeHelper.HitTest(dg, new Point(point.X, point.Y));
            var cell = hit == null ? null : GetParentOfType<Xceed.Wpf.DataGrid.DataCell>(hit.VisualHit);
            if (cell == null) return;
            dg.CurrentColumn = cell.ParentColumn;
            dg.CurrentItem = cell.DataContext;
        }

        /// <summary>
        /// Scroll codes as Win32 sends them: 0/1 a line, 2/3 a page, 4/5 the thumb at thumbPos (a
        /// row), 6/7 the top or bottom.
        /// </summary>
        public void EvVScroll(int scrollCode, int thumbPos, IntPtr hWndCtl)
        {
            // Codes outside 0 to 7 are ignored.
            ScrollViewer scrollViewer = GridScrollViewer();
            switch (scrollCode)
            {
                case 0: scrollViewer.LineUp(); break;
                case 1: scrollViewer.LineDown(); break;
                case 2: scrollViewer.PageUp(); break;
                case 3: scrollViewer.PageDown(); break;
                // The thumb position is taken as a row, through SetTopIndex.
                case 4: case 5: SetTopIndex(Convert.ToUInt64(thumbPos)); break;
                case 6: scrollViewer.ScrollToTop(); break;
                case 7: scrollViewer.ScrollToBottom(); break;
            }
        }

        /// <summary>
        /// As EvVScroll, leftwards and rightwards; the thumb position is a column.
        /// </summary>
        public void EvHScroll(int scrollCode, int thumbPos, IntPtr hWndCtl)
        {
            ScrollViewer scrollViewer = GridScrollViewer();
            switch (scrollCode)
            {
                case 0: scrollViewer.LineLeft(); break;
                case 1: scrollViewer.LineRight(); break;
                case 2: scrollViewer.PageLeft(); break;
                case 3: scrollViewer.PageRight(); break;
                // The thumb position is taken as a column, through SetLeftIndex's pixel sum.
                case 4: case 5: SetLeftIndex(Convert.ToUInt16(thumbPos)); break;
                case 6: scrollViewer.ScrollToLeftEnd(); break;
                case 7: scrollViewer.ScrollToRightEnd(); break;
            }
        }

        /// <summary>
        /// One row up or down; left and right by the 16 px step that the drag's edge scrolling
        /// takes, reported as SkipBackward and SkipForward.
        /// </summary>
        public Int64 ScrollUp(UInt32 wParam, Int64 lParam)
        {
            // Stops at row 0; the offset is never asked to go negative.
            UInt64 unIndex = GetTopIndex();
            if (unIndex >= 1) SetTopIndex(unIndex - 1);
            return 0;
        }

        public Int64 ScrollDown(UInt32 wParam, Int64 lParam)
        {
            // Past the last row the ScrollViewer clamps the offset.
            return SetTopIndex(GetTopIndex() + 1);
        }

        public Int64 ScrollLeft(UInt32 wParam, Int64 lParam)
        {
            // The 16 px step reaches myGrid_ScrollChanged as SkipBackward unless clamped at the
            // left end.
            SetHorizontalOffset(GetHorizontalOffset() - 16);
            return 0;
        }

        public Int64 ScrollRight(UInt32 wParam, Int64 lParam)
        {
            // Reported as SkipForward unless clamped at the right end.
            SetHorizontalOffset(GetHorizontalOffset() + 16);
            return 0;
        }

        /// <summary>
        /// Removes every row and puts the table's font back.
        /// </summary>
        public Int64 ResetAll()
        {
            // Columns, their settings and sort keys stay; only rows, row selection and the table
            // font go.
            Presenter.Apt_Info_View.Clear();
            selectedRows.Clear();
            return ResetDTFont();
        }

        /// <summary>
        /// Styles are stored and returned only; the control's look does not change.
        /// </summary>
        public UInt32 GetWndStyle() { return wndStyle; }

        public Int64 SetWndStyle(UInt32 windowStyle) { wndStyle = windowStyle; return 0; }

        public UInt32 GetExtWndStyle() { return extWndStyle; }

        public Int64 SetExtWndStyle(UInt32 dwStyle) { extWndStyle = dwStyle; return 0; }

        /// <summary>
        /// Size of the configuration record as the interop marshaller lays it out.
        /// </summary>
        public Int32 GetConfigSize() { return Marshal.SizeOf(typeof(TableCFG)); }

        public UInt32 GetConfig(TableCFG theDataTblConfig) { return (UInt32)DT_NOTDONE; }

        public Int64 SetConfig(TableCFG theDataTblConfig) { return DT_NOTDONE; }

        public Int64 GetConfigExt(TagTableCFGExt TableCfgStr) { return DT_NOTDONE; }

        public Int64 SetConfigExt(TagTableCFGExt TableCfgStr) { return DT_NOTDONE; }

        public Int64 ShowDropDown(Boolean bShowIt) { return DT_NOTDONE; }

        public Boolean IsDropDown() { return false; }

        #region Columns
        /// <summary>
        /// The Get and Set pairs below share one pattern: an index past the grid's last column
        /// reads 0 and is ignored on Set.
        /// </summary>
        public UInt16 GetColType(UInt16 aColumnNumber)
        {
            return aColumnNumber < dg.Columns.Count ? InfoOf(aColumnNumber).Type : (UInt16)0;
        }

        public Int64 SetColType(UInt16 aColumnNumber, UInt16 aColumnType)
        {
            if (aColumnNumber < dg.Columns.Count) InfoOf(aColumnNumber).Type = aColumnType;
            return 0;
        }

        public UInt16 GetColDatalen(UInt16 aColumnNumber)
        {
            return aColumnNumber < dg.Columns.Count ? InfoOf(aColumnNumber).Datalen : (UInt16)0;
        }

        public Int64 SetColDatalen(UInt16 aColumnNumber, UInt16 columnLength)
        {
            if (aColumnNumber < dg.Columns.Count) InfoOf(aColumnNumber).Datalen = columnLength;
            return 0;
        }

        public UInt32 GetColExtra1(UInt16 aColumnNumber)
        {
            return aColumnNumber < dg.Columns.Count ? InfoOf(aColumnNumber).Extra1 : 0;
        }

        public Int64 SetColExtra1(UInt16 aColumnNumber, UInt32 columnExtra)
        {
            if (aColumnNumber < dg.Columns.Count) InfoOf(aColumnNumber).Extra1 = columnExtra;
            return 0;
        }

        public UInt32 GetColExtra2(UInt16 aColumnNumber)
        {
            return aColumnNumber < dg.Columns.Count ? InfoOf(aColumnNumber).Extra2 : 0;
        }

        public Int64 SetColExtra2(UInt16 aColumnNumber, UInt32 columnExtra)
        {
            if (aColumnNumber < dg.Columns.Count) InfoOf(aColumnNumber).Extra2 = columnExtra;
            return 0;
        }

        public UInt32 GetColEditStyle(UInt16 Col)
        {
            return Col < dg.Columns.Count ? InfoOf(Col).EditStyle : 0;
        }

        public Int64 SetColEditStyle(UInt16 Col, UInt32 dwStyle)
        {
            if (Col < dg.Columns.Count) InfoOf(Col).EditStyle = dwStyle;
            return 0;
        }

        public Int64 GetColList(UInt16 Col, String List) { return DT_NOTDONE; }

        public Int64 SetColList(UInt16 Col, String List)
        {
            // A null list is stored as empty, so GetColListSize never meets null.
            if (Col < dg.Columns.Count) InfoOf(Col).List = List ?? "";
            return 0;
        }

        public UInt32 GetColListSize(UInt16 Col)
        {
            // Length in characters of the stored list text.
            return Col < dg.Columns.Count ? Convert.ToUInt32(InfoOf(Col).List.Length) : 0;
        }

        public Int64 GetColDefVal(UInt16 Col, String DefVal) { return DT_NOTDONE; }

        /// <summary>
        /// The text the column's cells get in the rows that SetRowCount and VmInitialize add.
        /// </summary>
        public Int64 SetColDefVal(UInt16 Col, String DefVal)
        {
            // A null value is stored as empty, so new cells never get null text.
            if (Col < dg.Columns.Count) InfoOf(Col).DefVal = DefVal ?? "";
            return 0;
        }

        public Int64 GetColFormat(UInt16 aColumnNumber, IntPtr theColumnFormat) { return DT_NOTDONE; }

        public Int64 SetColFormat(UInt16 aColumnNumber, String aColumnFormat) { return DT_NOTDONE; }

        public Int64 GetColHead(UInt16 aColumnNumber, String theColumnHead) { return DT_NOTDONE; }

        public Int64 GetColName(UInt16 aColumnNumber, String theColumnName) { return DT_NOTDONE; }

        /// <summary>
        /// The column SetColName gave that name, or 0xFFFA.
        /// </summary>
        public Int32 GetColNumber(String theColumnName)
        {
            // Returns the first column with the name; a second column of the same name is never
            // found.
            for (int i = 0; i < dg.Columns.Count; i++)
                if (InfoOf(i).Name == theColumnName) return i;
            return 0xFFFA;
        }

        /// <summary>
        /// Marshalled size of the column configuration record.
        /// </summary>
        public Int32 GetColCfgSize(UInt16 aColumnNumber) { return Marshal.SizeOf(typeof(TagColumnCFG)); }

        public Int64 GetColCfg(UInt16 aColumnNumber, TagColumnCFG theColumnConfig) { return DT_NOTDONE; }

        public Int64 SetColCfg(UInt16 aColumnNumber, TagColumnCFG aColumnConfig) { return DT_NOTDONE; }

        public Int64 GetColCfgExt(UInt16 Col, TagColumnCFGExt ColCfgExt) { return DT_NOTDONE; }

        public Int64 SetColCfgExt(UInt16 Col, TagColumnCFGExt ColCfgExt) { return DT_NOTDONE; }

        /// <summary>
        /// Adds a column, shown, at the access or current column (at the end when that is not
        /// set), with a cell for it in each row.
        /// </summary>
        public Int64 InsertCol(UInt16 anAccessMode, TagColumnCFG theColConfig)
        {
            // The target column is read before the count grows, so 0xFFFA still means none is set
            // and the column goes at the end.
            UInt32 usCol = ColOf(anAccessMode);
            // Adds the property and grid column first, so there is a column at the new last index.
            SetColCount(ColCount + 1);
            Int32 col = usCol != 0xFFFAU ? Convert.ToInt32(usCol) : ColCount - 1;
            foreach (Apt_info row in Presenter.Apt_Info_View)
            {
                while (row.Cells.Count < ColCount - 1) row.Cells.Add(new DTCell());
                // Rows short of the old column count are padded first, so the insert index always
                // exists.
                row.Cells.Insert(col, new DTCell());
            }
            // The new last column gets a fresh column's settings, which MoveColumnSettings carries
            // to the insert index while the columns after it move one right. Inserting at 1 in
            // four columns gives cells 0, new, 1, 2, 3.
            CopyColumn(new Xceed.Wpf.DataGrid.Column(), dg.Columns[ColCount - 1]);
            MoveColumnSettings(ColCount - 1, col);
            Presenter.dataGridCollectionView.Refresh();
            // Recomputes selection flags, since every cell from the insert index on has moved.
            return ShowSelection();
        }

        public Int64 InsertColExt(UInt16 anAccessMode, TagColumnCFGExt lpColCfg)
        {
            // The extended record is not read; the column is inserted as InsertCol does it.
            return InsertCol(anAccessMode, new TagColumnCFG());
        }

        public Int64 MoveColTo(UInt16 anAccessMode, UInt16 aNewColumnNumber)
        {
            // Nothing happens when the column is unset or the target is not below ColCount.
            UInt32 usCol = ColOf(anAccessMode);
            if (usCol == 0xFFFAU || aNewColumnNumber >= ColCount) return 0;
            Int32 col = Convert.ToInt32(usCol);
            // The cell is removed before it is inserted, so the target counts in the list without
            // it: moving 1 to 3 in cells A B C D gives A C D B.
            foreach (Apt_info row in Presenter.Apt_Info_View)
            {
                DTCell cell = row.Cells[col];
                row.Cells.RemoveAt(col);
                row.Cells.Insert(aNewColumnNumber, cell);
            }
            // Settings move the same way, so titles and widths stay with their cells.
            MoveColumnSettings(col, aNewColumnNumber);
            Presenter.dataGridCollectionView.Refresh();
            return 0;
        }

        public Int64 ReadCol(UInt16 anAccessMode, IntPtr theColData) { return DT_NOTDONE; }

        public Int64 UpdateCol(UInt16 anAccessMode, IntPtr theColData) { return DT_NOTDONE; }

        public Int64 TotalCol(UInt16 anAccessMode, IntPtr lpTotal) { return DT_NOTDONE; }

        public UInt64 SearchCol(UInt16 anAccessMode, IntPtr lpVal) { return 0xFFFAU; }

        public UInt64 SearchColFrom(UInt16 anAccessMode, IntPtr lpVal) { return 0xFFFAU; }
        #endregion

        #region Rows and cells
        public UInt64 GetAccessRow() { return AccessRow; }

        public UInt16 GetAccessCol() { return Convert.ToUInt16(AccessColumn); }

        public Int64 UpdateRow(UInt16 anAccessMode, Apt_info theRowData)
        {
            // Replaces the row object; its selection and style entries, keyed by the old object,
            // do not carry over.
            UInt64 uRow = RowOf(anAccessMode);
            if (uRow == 0xFFFAU) return 0;
            Presenter.Apt_Info_View[Convert.ToInt32(uRow)] = theRowData;
            return 0;
        }

        public Int64 DeleteRow(UInt16 anAccessMode)
        {
            // The row leaves the selection while it can still be reached by index, so no removed
            // row stays selected.
            UInt64 uRow = RowOf(anAccessMode);
            if (uRow == 0xFFFAU) return 0;
            selectedRows.Remove(Presenter.Apt_Info_View[Convert.ToInt32(uRow)]);
            Presenter.Apt_Info_View.RemoveAt(Convert.ToInt32(uRow));
            return 0;
        }

        public Int64 MoveRowTo(UInt16 anAccessMode, UInt64 aNewRowNumber)
        {
            // The target must be an existing row index; the row object moves, with its selection
            // and style.
            UInt64 uRow = RowOf(anAccessMode);
            if (uRow == 0xFFFAU || aNewRowNumber >= GetRowCount()) return 0;
            Presenter.Apt_Info_View.Move(Convert.ToInt32(uRow), Convert.ToInt32(aNewRowNumber));
            return 0;
        }

        /// <summary>
        /// Inserts a copy of the row, texts and colours, at the new row number (at the end when
        /// that is past the last row).
        /// </summary>
        public Int64 ReplicateRowTo(UInt16 anAccessMode, UInt64 aNewRowNumber)
        {
            // Copies texts and colours only; font, style, height and selection stay with the
            // source.
            UInt64 uRow = RowOf(anAccessMode);
            if (uRow == 0xFFFAU) return 0;
            Apt_info copy = new Apt_info();
            foreach (DTCell cell in Presenter.Apt_Info_View[Convert.ToInt32(uRow)].Cells)
            {
                DTCell newCell = new DTCell();
                newCell.SetCellText(cell.Text);
                newCell.SetCellColor(cell.CellColor);
                copy.Cells.Add(newCell);
            }
            // A target past the last row is clamped to the row count, which appends.
            Presenter.Apt_Info_View.Insert(Convert.ToInt32(Math.Min(aNewRowNumber, GetRowCount())), copy);
            return 0;
        }

        public Int64 AppendRow(IntPtr theRowData) { return DT_NOTDONE; }

        /// <summary>
        /// Adds rows (their cells holding the columns' default values) or removes them from the
        /// end until there are NumRows.
        /// </summary>
        public Int64 SetRowCount(UInt64 NumRows)
        {
            while (GetRowCount() < NumRows) Presenter.Apt_Info_View.Add(NewRow());
            // Trims from the end, dropping each removed row from the selection first.
            while (GetRowCount() > NumRows)
            {
                selectedRows.Remove(Presenter.Apt_Info_View[Presenter.Apt_Info_View.Count - 1]);
                Presenter.Apt_Info_View.RemoveAt(Presenter.Apt_Info_View.Count - 1);
            }
            return 0;
        }

        /// <summary>
        /// Forwards to VmInitialize, which differs only in spelling.
        /// </summary>
        public Int64 VmInitalize(Boolean UserDefKeys, UInt64 NumOfRows)
        {
            return VmInitialize(UserDefKeys, NumOfRows);
        }

        public Int64 VmInitialize(Boolean UserDefKeys, UInt64 NumOfRows)
        {
            // Only the row count is applied; UserDefKeys is not read.
            return SetRowCount(NumOfRows);
        }

        public Int64 GetRowLabel(UInt16 anAccessMode, String Label) { return DT_NOTDONE; }

        public Int64 SetRowLabel(UInt16 anAccessMode, String Label) { return DT_NOTDONE; }

        /// <summary>
        /// Keeps the height on the row, which the grid's row for it is bound to.
        /// </summary>
        public Int64 SetRowHeight(UInt16 anAccessMode, Int32 Height)
        {
            // The height is kept on the row object, so it moves with the row.
            UInt64 uRow = RowOf(anAccessMode);
            if (uRow == 0xFFFAU) return 0;
            Presenter.Apt_Info_View[Convert.ToInt32(uRow)].Height = Height;
            return 0;
        }

        public UInt16 GetRowStyle(UInt16 anAccessMode)
        {
            // 0 when the row is unset or has never been given a style.
            UInt64 uRow = RowOf(anAccessMode);
            UInt16 style = 0;
            if (uRow != 0xFFFAU) rowStyles.TryGetValue(Presenter.Apt_Info_View[Convert.ToInt32(uRow)], out style);
            return style;
        }

        public Int64 SetRowStyle(UInt16 anAccessMode, UInt16 wStyle)
        {
            // Stored per row object; nothing else reads it.
            UInt64 uRow = RowOf(anAccessMode);
            if (uRow != 0xFFFAU) rowStyles[Presenter.Apt_Info_View[Convert.ToInt32(uRow)]] = wStyle;
            return 0;
        }

        /// <summary>
        /// Null when either coordinate is unset, which the cell Get and Set calls treat as nothing
        /// to do.
        /// </summary>
        private DTCell CellOf(UInt16 anAccessMode)
        {
            UInt64 uRow = RowOf(anAccessMode);
            UInt32 usCol = ColOf(anAccessMode);
            if (usCol == 0xFFFAU || uRow == 0xFFFAU) return null;
            return Presenter.Apt_Info_View[Convert.ToInt32(uRow)].Cells[Convert.ToInt32(usCol)];
        }

        public UInt16 GetCellStyle(UInt16 anAccessMode)
        {
            // 0 when the cell is unset or has no style.
            DTCell cell = CellOf(anAccessMode);
            UInt16 style = 0;
            if (cell != null) cellStyles.TryGetValue(cell, out style);
            return style;
        }

        public Int64 SetCellStyle(UInt16 anAccessMode, UInt16 CellStyle)
        {
            // Stored per cell object, so it moves with the cell when columns move.
            DTCell cell = CellOf(anAccessMode);
            if (cell != null) cellStyles[cell] = CellStyle;
            return 0;
        }

        /// <summary>
        /// Gives the style to the column's cell in every row.
        /// </summary>
        public Int64 VMSetCellStyle(UInt16 Col, UInt16 wStyle)
        {
            // Col must be below ColCount; each row must have a cell there.
            if (Col >= ColCount) return 0;
            foreach (Apt_info row in Presenter.Apt_Info_View)
                cellStyles[row.Cells[Col]] = wStyle;
            return 0;
        }

        public Int64 ReadCellAsString(UInt16 anAccessMode, ref String lpString) { return ReadCell(anAccessMode, ref lpString); }

        /// <summary>
        /// ReadCell leaves text null for an unset cell, and TryParse of null fails, so that case
        /// also gives DT_NOTDONE.
        /// </summary>
        public Int64 ReadCellDouble(UInt16 anAccessMode, ref double lpDouble)
        {
            String text = null;
            double value;
            ReadCell(anAccessMode, ref text);
            // Parsed in the current culture; text that is not a number returns DT_NOTDONE and
            // leaves lpDouble as it was.
            if (!Double.TryParse(text, out value)) return DT_NOTDONE;
            lpDouble = value;
            return 0;
        }

        /// <summary>
        /// Row, column and cell are not read; the whole grid is redrawn.
        /// </summary>
        public Int64 InvalidateRow(UInt64 Row) { Invalidate(); return 0; }

        public Int64 InvalidateCol(UInt16 Col) { Invalidate(); return 0; }

        public Int64 InvalidateCell(UInt16 Col, UInt64 Row) { Invalidate(); return 0; }

        /// <summary>
        /// Moves the current cell by step cells, row after row; -4 at either end of the table.
        /// </summary>
        private Int64 MoveCurCell(Int32 step)
        {
            // -4 when either current coordinate is unset.
            if (CurRow == 0xFFFAU || CurColumn == 0xFFFAU) return -4;
            // Cells are numbered row by row: with 5 columns, row 2 column 4 is 14, and a step of 1
            // gives 15, row 3 column 0.
            Int64 cell = Convert.ToInt64(CurRow) * ColCount + CurColumn + step;
            // -4 before the first cell or past the last; the current cell is not moved.
            if (cell < 0 || cell >= Convert.ToInt64(GetRowCount()) * ColCount) return -4;
            return SetCurCell(Convert.ToUInt16(cell % ColCount), Convert.ToUInt64(cell / ColCount));
        }

        public Int64 MoveToNextCell() { return MoveCurCell(1); }

        public Int64 MoveToPrevCell() { return MoveCurCell(-1); }

        /// <summary>
        /// Scrolls the row, then the column, to the top or left when they are out of view.
        /// </summary>
        public Int64 MakeCellVis(UInt16 Col, UInt64 Row)
        {
            // A row outside the visible band becomes the top row; a visible row is left alone.
            UInt64 top = GetTopIndex();
            if (Row < top || Row >= top + Convert.ToUInt64(GetVisRows())) SetTopIndex(Row);
            UInt16 left = GetLeftIndex();
            // The same for the column, by column numbers through GetLeftIndex and GetVisCols.
            if (Col < left || Col >= left + GetVisCols()) SetLeftIndex(Col);
            return 0;
        }
        #endregion

        #region Selection
        public Boolean GetRowStatus(UInt64 aRowNumber)
        {
            // False for a row number past the last row.
            return aRowNumber < GetRowCount() && selectedRows.Contains(Presenter.Apt_Info_View[Convert.ToInt32(aRowNumber)]);
        }

        /// <summary>
        /// The row last selected or cleared by SelRow, where SelRowRange starts.
        /// </summary>
        public UInt64 GetCurRowSel() { return rowSelAnchor; }

        /// <summary>
        /// The anchor moves to the row whether it is selected or cleared, and SelRowRange starts
        /// from it.
        /// </summary>
        public Int64 SelRow(Boolean bSelect, UInt64 aRowNumber)
        {
            if (aRowNumber >= GetRowCount()) return 0;
            Apt_info row = Presenter.Apt_Info_View[Convert.ToInt32(aRowNumber)];
            if (bSelect) selectedRows.Add(row);
            else selectedRows.Remove(row);
            rowSelAnchor = aRowNumber;
            return ShowSelection();
        }

        public Int64 SelRowRange(Boolean bSelect, UInt64 theLastRowInRange)
        {
            // With anchor 5 and last 2, rows 2 to 5 change; with no valid anchor only the last row
            // does.
            UInt64 first = rowSelAnchor < GetRowCount() ? rowSelAnchor : theLastRowInRange;
            for (UInt64 i = Math.Min(first, theLastRowInRange); i <= Math.Max(first, theLastRowInRange) && i < GetRowCount(); i++)
            {
                if (bSelect) selectedRows.Add(Presenter.Apt_Info_View[Convert.ToInt32(i)]);
                else selectedRows.Remove(Presenter.Apt_Info_View[Convert.ToInt32(i)]);
            }
            return ShowSelection();
        }

        /// <summary>
        /// Clearing first makes SelAllRows(false) empty the selection as well.
        /// </summary>
        public Int64 SelAllRows(Boolean bSelect)
        {
            selectedRows.Clear();
            if (bSelect) selectedRows.UnionWith(Presenter.Apt_Info_View);
            return ShowSelection();
        }

        /// <summary>
        /// Counts rows of the view that are in the selection; entries for removed rows are not
        /// counted.
        /// </summary>
        public UInt64 GetRowSelCount() { return Convert.ToUInt64(Presenter.Apt_Info_View.Count(selectedRows.Contains)); }

        public Int64 GetRowSelList(UInt32 aRowSelList) { return DT_NOTDONE; }

        /// <summary>
        /// The first selected row from the given one on, or 0xFFFA.
        /// </summary>
        private UInt64 NextSelRow(UInt64 from)
        {
            // 0xFFFA when no selected row is at or after from.
            for (UInt64 i = from; i < GetRowCount(); i++)
                if (GetRowStatus(i)) return i;
            return 0xFFFAU;
        }

        public UInt64 GetRowSelFirst() { return NextSelRow(0); }

        /// <summary>
        /// Starts one past the previous row, so a loop of GetRowSelFirst and GetRowSelNext visits
        /// each selected row once.
        /// </summary>
        public Int64 GetRowSelNext(UInt64 thePreviousSelRow) { return Convert.ToInt64(NextSelRow(thePreviousSelRow + 1)); }

        /// <summary>
        /// False for an index past the last grid column.
        /// </summary>
        public Boolean GetColStatus(UInt16 aColumnNumber)
        {
            return aColumnNumber < dg.Columns.Count && selectedCols.Contains(dg.Columns[aColumnNumber]);
        }

        public UInt16 GetCurColSel() { return colSelAnchor; }

        /// <summary>
        /// The anchor moves to the column whether it is selected or cleared.
        /// </summary>
        public Int64 SelCol(UInt16 aColumnNumber, Boolean bSelect)
        {
            if (aColumnNumber >= dg.Columns.Count) return 0;
            if (bSelect) selectedCols.Add(dg.Columns[aColumnNumber]);
            else selectedCols.Remove(dg.Columns[aColumnNumber]);
            colSelAnchor = aColumnNumber;
            return ShowSelection();
        }

        public Int64 SelColRange(UInt16 theLastColumnInRange, Boolean bSelect)
        {
            // Same range rule as SelRowRange, over grid column indices.
            Int32 first = colSelAnchor < dg.Columns.Count ? colSelAnchor : theLastColumnInRange;
            for (int i = Math.Min(first, theLastColumnInRange); i <= Math.Max(first, theLastColumnInRange) && i < dg.Columns.Count; i++)
            {
                if (bSelect) selectedCols.Add(dg.Columns[i]);
                else selectedCols.Remove(dg.Columns[i]);
            }
            return ShowSelection();
        }

        /// <summary>
        /// Clearing first makes SelAllCols(false) empty the column selection.
        /// </summary>
        public Int64 SelAllCols(Boolean bSelect)
        {
            selectedCols.Clear();
            if (bSelect) selectedCols.UnionWith(dg.Columns);
            return ShowSelection();
        }

        /// <summary>
        /// Counts grid columns in the selection, hidden ones included.
        /// </summary>
        public Int32 GetColSelCount() { return dg.Columns.Count(selectedCols.Contains); }

        public Int64 GetColSelList(UInt16 aColumnSelList) { return DT_NOTDONE; }

        /// <summary>
        /// 0xFFFA when no selected column is at or after from.
        /// </summary>
        private Int32 NextSelCol(Int32 from)
        {
            for (int i = from; i < dg.Columns.Count; i++)
                if (GetColStatus(Convert.ToUInt16(i))) return i;
            return 0xFFFA;
        }

        public Int32 GetColSelFirst() { return NextSelCol(0); }

        /// <summary>
        /// Starts one past the previous column, as GetRowSelNext does for rows.
        /// </summary>
        public Int32 GetColSelNext(UInt16 thePreviousSelCol) { return NextSelCol(thePreviousSelCol + 1); }

        /// <summary>
        /// A cell is selected with its row or its column.
        /// </summary>
        public bool GetCellStatus(UInt16 Col, UInt64 Row) { return GetRowStatus(Row) || GetColStatus(Col); }

        /// <summary>
        /// Marks each cell as GetCellStatus finds it, for the cell template to draw in its
        /// selection colours.
        /// </summary>
        private Int64 ShowSelection()
        {
            // Touches every cell of every row on each selection change, so its cost grows with
            // rows times columns.
            for (int row = 0; row < Presenter.Apt_Info_View.Count; row++)
                for (int col = 0; col < Presenter.Apt_Info_View[row].Cells.Count; col++)
                    Presenter.Apt_Info_View[row].Cells[col].SetSelected(GetCellStatus(Convert.ToUInt16(col), Convert.ToUInt64(row)));
            return 0;
        }

        /// <summary>
        /// The selected characters of the cell being edited: the last in the high word, the first
        /// in the low word.
        /// </summary>
        public UInt32 GetCharSel() { return (Convert.ToUInt32(charSelLast & 0xFFFF) << 16) | Convert.ToUInt32(charSelFirst & 0xFFFF); }

        /// <summary>
        /// Stored only; no edit box exists, so GetCharSel gives back these values: first 3 and last
        /// 7 read as 0x00070003.
        /// </summary>
        public Int64 SetCharSel(Int32 theFirstSelectedChar, Int32 theLastSelectedChar)
        {
            charSelFirst = theFirstSelectedChar;
            charSelLast = theLastSelectedChar;
            return 0;
        }

        public Int64 GetCurBlockSel(TagBlock lpBlock) { return DT_NOTDONE; }

        public Int64 SelBlock(bool bSelect, TagBlock lpData) { return DT_NOTDONE; }

        public Int64 GetNotifyBlock(TagBlock lpBlock) { return DT_NOTDONE; }
        #endregion

        #region Colours and fonts
        /// <summary>
        /// Gives every cell the colours.
        /// </summary>
        public Int64 SetDTColor(TagDTColor Color)
        {
            // Overwrites every cell's colours, including those set per row, column or cell.
            foreach (Apt_info row in Presenter.Apt_Info_View)
                foreach (DTCell cell in row.Cells)
                    cell.SetCellColor(Color);
            return 0;
        }

        /// <summary>
        /// Both resets give every cell TagDTColor.Default.
        /// </summary>
        public Int64 ResetDTColor() { return SetDTColor(TagDTColor.Default); }

        public Int64 ResetAllColor() { return SetDTColor(TagDTColor.Default); }

        /// <summary>
        /// Gives the column's cell in every row the colours.
        /// </summary>
        public Int64 SetColColor(UInt16 anAccessMode, TagDTColor Color)
        {
            // Unset column does nothing; each row must have a cell at the column.
            UInt32 usCol = ColOf(anAccessMode);
            if (usCol == 0xFFFAU) return 0;
            foreach (Apt_info row in Presenter.Apt_Info_View)
                row.Cells[Convert.ToInt32(usCol)].SetCellColor(Color);
            return 0;
        }

        public Int64 ResetColColor(UInt16 anAccessMode) { return SetColColor(anAccessMode, TagDTColor.Default); }

        public Int64 SetCurCellColor(TagDTColor color) { return SetCellColor(DTA_CURRENT, color); }

        public Int64 GetDTColor(TagDTColor Color) { return DT_NOTDONE; }

        public Int64 GetRowColor(UInt16 anAccessMode, TagDTColor Color) { return DT_NOTDONE; }

        public Int64 GetColColor(UInt16 anAccessMode, TagDTColor Color) { return DT_NOTDONE; }

        public Int64 GetCellColor(UInt16 anAccessMode, TagDTColor Color) { return DT_NOTDONE; }

        public Int64 GetCurCellColor(TagDTColor color) { return DT_NOTDONE; }

        /// <summary>
        /// The colour of the lines around the grid and between its cells.
        /// </summary>
        public Int64 SetGridColor(System.Windows.Media.Color color)
        {
            // One brush serves the border and both gridline directions.
            gridColor = color;
            dg.BorderBrush = new SolidColorBrush(color);
            TableView tableView = dg.View as TableView;
            // Requires the grid's view to be a TableView; any other view gives null here and
            // throws.
            tableView.HorizontalGridLineBrush = tableView.VerticalGridLineBrush = dg.BorderBrush;
            return 0;
        }

        public System.Windows.Media.Color GetGridColor() { return gridColor; }

        /// <summary>
        /// Gives each cell of the row the font; null gives them the table's font back.
        /// </summary>
        public Int64 SetRowFont(UInt16 anAccessMode, System.Drawing.Font Font)
        {
            // A null font hands the cells back to the table font, which the Reset calls use.
            UInt64 uRow = RowOf(anAccessMode);
            if (uRow == 0xFFFAU) return 0;
            foreach (DTCell cell in Presenter.Apt_Info_View[Convert.ToInt32(uRow)].Cells)
                cell.SetCellFont(Font);
            return 0;
        }

        public Int64 SetColFont(UInt16 anAccessMode, System.Drawing.Font Font)
        {
            UInt32 usCol = ColOf(anAccessMode);
            if (usCol == 0xFFFAU) return 0;
            foreach (Apt_info row in Presenter.Apt_Info_View)
                row.Cells[Convert.ToInt32(usCol)].SetCellFont(Font);
            return 0;
        }

        public Int64 SetCellFont(UInt16 anAccessMode, System.Drawing.Font Font)
        {
            DTCell cell = CellOf(anAccessMode);
            if (cell != null) cell.SetCellFont(Font);
            return 0;
        }

        public Int64 SetCurCellFont(System.Drawing.Font Font) { return SetCellFont(DTA_CURRENT, Font); }

        public Int64 GetRowFont(UInt16 anAccessMode, System.Drawing.Font Font) { return DT_NOTDONE; }

        public Int64 GetColFont(UInt16 anAccessMode, System.Drawing.Font Font) { return DT_NOTDONE; }

        public Int64 GetCellFont(UInt16 anAccessMode, System.Drawing.Font Font) { return DT_NOTDONE; }

        /// <summary>
        /// Clears every cell's own font, then the table's.
        /// </summary>
        public Int64 ResetAllFont()
        {
            foreach (Apt_info row in Presenter.Apt_Info_View)
                foreach (DTCell cell in row.Cells)
                    cell.SetCellFont(null);
            return ResetDTFont();
        }

        public Int64 ResetRowFont(UInt16 anAccessMode) { return SetRowFont(anAccessMode, null); }

        public Int64 ResetColFont(UInt16 anAccessMode) { return SetColFont(anAccessMode, null); }

        public Int64 ResetCellFont(UInt16 anAccessMode) { return SetCellFont(anAccessMode, null); }
        #endregion

        #region Sorting
        /// <summary>
        /// Makes the column sort key 0; the key must exist before SetSortAsc, which this order
        /// ensures.
        /// </summary>
        public Int64 SetSortCol(UInt16 col, Boolean Ascending)
        {
            SetSortKey(col, 0);
            return SetSortAsc(Ascending, 0);
        }

        /// <summary>
        /// 0xFFFA when key 0 was never set.
        /// </summary>
        public UInt16 GetSortCol() { return Convert.ToUInt16(GetSortKey(0)); }

        /// <summary>
        /// Makes the column the SortKey-th key of SortTable (0 first).
        /// </summary>
        public Int64 SetSortKey(UInt16 Col, Int32 SortKey)
        {
            // Creates the key with ascending, case-sensitive defaults when it is new.
            if (!sortRules.ContainsKey(SortKey)) sortRules[SortKey] = new SortRule();
            sortRules[SortKey].Col = Col;
            return 0;
        }

        /// <summary>
        /// The column of the key, or 0xFFFA.
        /// </summary>
        public Int64 GetSortKey(Int32 SortKey) { return sortRules.ContainsKey(SortKey) ? sortRules[SortKey].Col : 0xFFFA; }

        /// <summary>
        /// A key never set reads as ascending.
        /// </summary>
        public Boolean GetSortAsc(Int32 SortKey) { return !sortRules.ContainsKey(SortKey) || sortRules[SortKey].Asc; }

        /// <summary>
        /// Ignored for a key SetSortKey has not created.
        /// </summary>
        public Int64 SetSortAsc(Boolean bAscending, Int32 SortKey)
        {
            if (sortRules.ContainsKey(SortKey)) sortRules[SortKey].Asc = bAscending;
            return 0;
        }

        /// <summary>
        /// A key never set reads as case-sensitive.
        /// </summary>
        public Boolean GetSortCaseI(Int32 SortKey) { return sortRules.ContainsKey(SortKey) && sortRules[SortKey].CaseI; }

        public Int64 SetSortCaseI(Boolean bSortCaseI, Int32 SortKey)
        {
            if (sortRules.ContainsKey(SortKey)) sortRules[SortKey].CaseI = bSortCaseI;
            return 0;
        }

        /// <summary>
        /// Direction of key 0, ascending when unset.
        /// </summary>
        public bool GetSortDir() { return GetSortAsc(0); }

        /// <summary>
        /// Orders the rows by the texts of the key columns, key 0 first, each ascending or
        /// descending and with or without case as set.
        /// </summary>
        public Int64 SortTable(Boolean bSort)
        {
            // Only sorts when asked and when at least one key exists.
            if (!bSort || sortRules.Count == 0) return 0;
            // Keys are chained with OrderBy then ThenBy, so a later key only breaks ties of the
            // earlier ones.
            IOrderedEnumerable<Apt_info> order = null;
            foreach (SortRule rule in sortRules.Values)
            {
                Int32 col = rule.Col;
                // A missing cell or null text sorts as empty.
                Func<Apt_info, String> text = row => col < row.Cells.Count ? row.Cells[col].Text ?? "" : "";
                // Compared in the current culture, with or without case.
                StringComparer comparer = rule.CaseI ? StringComparer.CurrentCultureIgnoreCase : StringComparer.CurrentCulture;
                if (order == null) order = rule.Asc ? Presenter.Apt_Info_View.OrderBy(text, comparer) : Presenter.Apt_Info_View.OrderByDescending(text, comparer);
                else order = rule.Asc ? order.ThenBy(text, comparer) : order.ThenByDescending(text, comparer);
            }
            // The lazy ordering reads the same collection that is about to be rearranged, so it is
            // fixed as a list first.
            List<Apt_info> sorted = order.ToList();
            // Each pass moves the next sorted row to index i; rows before i are already in place,
            // so the row is found at i or later. Rows keep their objects, and with them their
            // selection.
            for (int i = 0; i < sorted.Count; i++)
                Presenter.Apt_Info_View.Move(Presenter.Apt_Info_View.IndexOf(sorted[i]), i);
            return 0;
        }
        #endregion

        #region Editing and keys
        /// <summary>
        /// 0 for an action never given a key.
        /// </summary>
        public UInt16 GetEditKey(Int32 anEditAction)
        {
            UInt16 key = 0;
            editKeys.TryGetValue(anEditAction, out key);
            return key;
        }

        /// <summary>
        /// Stored only; no editor reads the keys.
        /// </summary>
        public Int64 SetEditKey(Int32 anEditAction, UInt16 aVirtualKey)
        {
            editKeys[anEditAction] = aVirtualKey;
            return 0;
        }

        /// <summary>
        /// The grid is read-only, so there is no cell editing to start.
        /// </summary>
        public Int64 EditCurrCell(Int32 anEditAction) { return DT_NOTDONE; }

        /// <summary>
        /// Stored only; no editing exists for it to end.
        /// </summary>
        public Int64 SetCFEndEdit(Boolean EndEdit) { endEditOnFocus = EndEdit; return 0; }

        public Boolean GetCFEndEdit() { return endEditOnFocus; }

        public Int64 ReadEditCell(IntPtr lpData) { return DT_NOTDONE; }

        public Int64 UpdateEditCell(IntPtr lpData) { return DT_NOTDONE; }

        /// <summary>
        /// No edit or list window exists, so both handles are zero.
        /// </summary>
        public IntPtr GetEditHwnd() { return IntPtr.Zero; }

        public IntPtr GetListBoxHwnd() { return IntPtr.Zero; }

        /// <summary>
        /// Stored only, read back by GetKey.
        /// </summary>
        public UInt16 GetKey() { return keyCode; }

        public Int64 SetKey(UInt16 KeyCode) { keyCode = KeyCode; return 0; }

        public Int64 GetFlagStr(String theFlagStr) { return DT_NOTDONE; }

        public Int64 SetFlagStr(String theFlagStr) { return DT_NOTDONE; }

        /// <summary>
        /// Stored only.
        /// </summary>
        public UInt32 GetListNumItems() { return listNumItems; }

        public Int64 SetListNumItems(UInt32 NumItems) { listNumItems = NumItems; return 0; }
        #endregion

        #region Panes and scrolling
        /// <summary>
        /// The table has one row pane; the pane given to these overloads is not read.
        /// </summary>
        public UInt64 GetTopIndex(UInt32 Pane) { return GetTopIndex(); }

        /// <summary>
        /// The pane is not read.
        /// </summary>
        public Int64 SetTopIndex(UInt32 Pane, UInt64 aRowNumber) { return SetTopIndex(aRowNumber); }

        public UInt16 GetLeftIndex(UInt32 Pane) { return GetLeftIndex(); }

        public Int64 SetLeftIndex(UInt16 aColumnNumber, UInt32 Pane) { return SetLeftIndex(aColumnNumber); }

        /// <summary>
        /// Viewport height taken as rows, as GetVisRows below does.
        /// </summary>
        public Int64 GetVisRows(UInt32 Pane) { return GetVisRows(); }

        public Int32 GetVisCols(UInt32 Pane) { return GetVisCols(); }

        /// <summary>
        /// With item scrolling, as GetTopIndex takes it, the viewport's height is in rows.
        /// </summary>
        public Int64 GetVisRows() { return Convert.ToInt64(GridScrollViewer().ViewportHeight); }

        /// <summary>
        /// The shown columns that are at least partly inside the viewport.
        /// </summary>
        public Int32 GetVisCols()
        {
            // Counts visible columns overlapping the viewport: widths 100 each at offset 150 with
            // viewport 200 count columns 1, 2 and 3.
            ScrollViewer scrollViewer = GridScrollViewer();
            Double x = 0;
            Int32 count = 0;
            foreach (Xceed.Wpf.DataGrid.ColumnBase column in dg.Columns.Where(c => c.Visible))
            {
                // A column counts if any part of it lies between the offset and the viewport's
                // right edge; frozen columns are measured as if they scrolled too.
                if (x + column.ActualWidth > scrollViewer.HorizontalOffset && x < scrollViewer.HorizontalOffset + scrollViewer.ViewportWidth) count++;
                x += column.ActualWidth;
            }
            return count;
        }

        /// <summary>
        /// Stored only; no pane is selected by it.
        /// </summary>
        public Int32 GetAccessPane() { return accessPane; }

        public Int64 SetAccessPane(UInt32 Pane) { accessPane = Convert.ToInt32(Pane); return 0; }

        /// <summary>
        /// The left pane is the frozen columns; its width is in half-pixels, as column widths are.
        /// Setting it freezes the shown columns that fit in it.
        /// </summary>
        public Int64 SetLeftPaneWidth(UInt32 PaneWidth)
        {
            // PaneWidth 100 is 200 px: visible widths 80, 80, 80 fit two columns (160), since a
            // third would reach 240.
            Double width = 0;
            Int32 count = 0;
            foreach (Xceed.Wpf.DataGrid.ColumnBase column in dg.Columns.Where(c => c.Visible))
            {
                // Stops at the first column that does not fit whole, even if narrower ones follow.
                if (width + column.ActualWidth > PaneWidth * 2) break;
                width += column.ActualWidth;
                count++;
            }
            (dg.View as TableView).FixedColumnCount = count;
            return 0;
        }

        public UInt32 GetLeftPaneWidth()
        {
            // Sum of the frozen visible columns' widths, halved into the same unit
            // SetLeftPaneWidth takes.
            Double width = dg.Columns.Where(c => c.Visible).Take((dg.View as TableView).FixedColumnCount).Sum(c => c.ActualWidth);
            return Convert.ToUInt32(width / 2);
        }

        public Int64 SetTopPaneHt(UInt32 PaneHt) { return DT_NOTDONE; }

        public UInt32 GetTopPaneHt() { return 0; }

        /// <summary>
        /// 0 for the left (frozen) pane, 1 for the right.
        /// </summary>
        private UInt32 PaneOf(UInt32 column)
        {
            // The raw column index is compared with FixedColumnCount.
            return column < (dg.View as TableView).FixedColumnCount ? 0U : 1U;
        }

        /// <summary>
        /// The pane of the grid's current column.
        /// </summary>
        public UInt32 GetNotifyPane() { return PaneOf(GetNotifyCol()); }

        /// <summary>
        /// The pane of the current column, or 1 when it is unset, as 0xFFFA is not below any frozen
        /// count.
        /// </summary>
        public UInt32 GetCurPane() { return PaneOf(CurColumn); }
        #endregion

        #region Other
        /// <summary>
        /// The mouse position in the grid, packed Y*65536 + X; read while a click is reported, it
        /// is the click's.
        /// </summary>
        public Int32 GetClickPos()
        {
            // Position rounded to whole pixels, packed as the drag callbacks pack points.
            Point pos = Mouse.GetPosition(dg);
            return Convert.ToInt32(pos.Y) * 65536 + Convert.ToInt32(pos.X);
        }

        /// <summary>
        /// No metrics are kept.
        /// </summary>
        public Int64 GetDTMetrics(Int32 aMetricIndex) { return DT_NOTDONE; }

        /// <summary>
        /// Stored only.
        /// </summary>
        public UInt16 GetFixedHT() { return fixedHeight; }

        public Int64 SetFixedHT(UInt16 Height) { fixedHeight = Height; return 0; }

        public UInt16 GetVertAlign() { return vertAlign; }

        /// <summary>
        /// VertAlign is a VerticalAlignment (0 top, 1 centre, 2 bottom, 3 stretch); the cells'
        /// style is replaced by one that places their text so, based on the style of the XAML
        /// (which has no base), not on the one an earlier call made.
        /// </summary>
        public Int64 SetVertAlign(UInt16 VertAlign)
        {
            // Values outside the enum give DT_NOTDONE and change nothing.
            if (!Enum.IsDefined(typeof(VerticalAlignment), (Int32)VertAlign)) return DT_NOTDONE;
            vertAlign = VertAlign;
            // The resources must hold a DataCell style, else the cast or BasedOn read throws.
            Style current = (Style)Resources[typeof(Xceed.Wpf.DataGrid.DataCell)];
            // After a first call the current style is one made here, whose BasedOn is the XAML
            // style, so each call starts again from the XAML style.
            Style cellStyle = new Style(typeof(Xceed.Wpf.DataGrid.DataCell), current.BasedOn ?? current);
            cellStyle.Setters.Add(new Setter(VerticalContentAlignmentProperty, (VerticalAlignment)VertAlign));
            // Replacing the resource makes the cells pick up the new implicit style.
            Resources[typeof(Xceed.Wpf.DataGrid.DataCell)] = cellStyle;
            return 0;
        }

        public Int64 NotifyResults(UInt32 dwResults) { return DT_NOTDONE; }

        /// <summary>
        /// Adds an item to the table's context menu; choosing it makes it the notify menu item and
        /// raises MenuItemClicked.
        /// </summary>
        public Int64 AddMenuItem(Int32 iMenuId, String lpMenuText)
        {
            // The menu belongs to this control; it is created on the first call.
            if (this.ContextMenu == null) this.ContextMenu = new ContextMenu();
            MenuItem item = new MenuItem { Header = lpMenuText };
            // The lambda keeps its own iMenuId, so each item reports its own id; ids are not
            // checked for duplicates.
            item.Click += (sender, e) =>
            {
                notifyMenuItem = iMenuId;
                if (this.MenuItemClicked != null) this.MenuItemClicked();
            };
            this.ContextMenu.Items.Add(item);
            return 0;
        }

        /// <summary>
        /// 0 until an added item is chosen.
        /// </summary>
        public Int32 GetNotifyMenuItem() { return notifyMenuItem; }

        /// <summary>
        /// The grid's own cursor, not the control's that the resize thumbs change.
        /// </summary>
        public Cursor GetDefaultCursor() { return dg.Cursor; }

        public Int64 SetDefaultCursor(System.Windows.Input.Cursor hCursor) { dg.Cursor = hCursor; return 0; }

        /// <summary>
        /// No focus rectangle is drawn by this control.
        /// </summary>
        public Int64 SetFocusPen(TagPen lpPenStr) { return DT_NOTDONE; }

        public Int64 SQLCommit() { return DT_NOTDONE; }

        public Int64 SQLAddRow() { return DT_NOTDONE; }

        public Int64 SQLDelRow() { return DT_NOTDONE; }

        /// <summary>
        /// Stored only.
        /// </summary>
        public Int64 Set3dEffect(UInt32 uThreeD) { threeDEffect = uThreeD; return 0; }

        public UInt32 Get3dEffect() { return threeDEffect; }

        /// <summary>
        /// Reads the rows from a text file, a line a row with the cells' texts between tabs.
        /// </summary>
        public Int64 ReadFile(String lpFileName, UInt16 Flags)
        {
            // Rows and row selection are cleared before reading, so a read that throws part way
            // leaves only the rows read so far.
            Presenter.Apt_Info_View.Clear();
            selectedRows.Clear();
            // Flags is not read; file errors come back as exceptions.
            foreach (String line in File.ReadAllLines(lpFileName))
            {
                Apt_info row = NewRow();
                // Each tab-separated text fills the cell at its index; extra texts are dropped and
                // missing ones leave the column's default.
                String[] texts = line.Split('\t');
                // Rows have ColCount cells, so a line is cut at the column count.
                for (int i = 0; i < texts.Length && i < row.Cells.Count; i++)
                    row.Cells[i].SetCellText(texts[i]);
                Presenter.Apt_Info_View.Add(row);
            }
            return 0;
        }

        /// <summary>
        /// Writes the rows as ReadFile reads them.
        /// </summary>
        public Int64 WriteFile(String lpFileName, UInt16 Flags)
        {
            // Null texts are written as empty; each row gives one line whatever the column count.
            File.WriteAllLines(lpFileName, Presenter.Apt_Info_View.Select(row => String.Join("\t", row.Cells.Select(cell => cell.Text))));
            return 0;
        }

        /// <summary>
        /// No printing is done here.
        /// </summary>
        public Int64 Print(IntPtr hPrinterDC, TagDTPrint lpPrintStruct) { return DT_NOTDONE; }
        #endregion

        #endregion
    }
}
