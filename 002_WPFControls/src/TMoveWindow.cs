/*
 * A frameless, topmost window that shows lines of text on a coloured background with a drop
 * shadow. The user can drag it, resize it vertically from its top or bottom edge, or confirm or
 * cancel it. Init builds the label and context menu and wires the mouse handlers; SetData then
 * sizes, places and fills the window from an MWData. Resize state passes between handlers through
 * the Cursor: MouseMove sets the vertical-size cursor near an edge, MouseLeftButtonDown reads it
 * to pick a direction and capture the mouse, and MouseLeftButtonUp ends the resize. Double-click
 * and the Cancel menu item report through the two public delegates.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;
using WPFControls.Models;

namespace WPFControls
{
    public class TMoveWindow : Window
    {
        /// <summary>
        /// Invoked on double-click with the window height and a packed position value.
        /// </summary>
        public DataTableMessageHandler Dropping = null;
        /// <summary>
        /// Invoked with two zeros when Cancel is chosen from the context menu.
        /// </summary>
        public DataTableMessageHandler CancelAppt = null;

        private Label DisplayText;
        private ContextMenu cm;

        /// <summary>
        /// True only between a left-button press on an edge (with capture obtained) and the next
        /// left-button release.
        /// </summary>
        private bool Resizing;
        private Direction ResizeDirection;

        private enum Direction
        {
            North,
            East,
            South,
            West,
            None
        }

        public TMoveWindow()
        {
            Init();
        }

        public void SetData(MWData DS)
        {
            // Width is half the size record's width, and height leaves room for the shadow, e.g. a
            // 200x60 record with depth 5 gives a 100x55 window.
            Background = new SolidColorBrush(DS.HatchColour);
            Left = DS.Size.Left;
            Top = DS.Size.Top;
            Width = DS.Size.Width / 2;
            Height = DS.Size.Height - DS.ShadowDepth;

            DisplayText.HorizontalAlignment = HorizontalAlignment.Left;
            DisplayText.Width = Width;
            DisplayText.Height = Height;

            DisplayText.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
            new TagDTFont(DS.DTFont).ApplyTo(DisplayText);
            
            string st = "";
            
            
            // Joins the first NumStrings entries with newlines and no trailing newline; a count of
            // zero leaves the label empty.
            for (int i = 0; i < DS.NumStrings; i++)
            {
                if (i > 0) 
                {
                    st += "\n";
                }
                st += DS.Strings[i];
            }
            DisplayText.Content = st;
            DropShadowEffect shadow = new DropShadowEffect();
            shadow.ShadowDepth = DS.ShadowDepth;
            Effect = shadow;

        }

        protected void Init()
        {
            // Set in the constructor because transparency cannot change once the window is shown;
            // a transparent window must have no frame.
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;

            IsHitTestVisible = true;
            Topmost = true;
            ShowInTaskbar = false;
            BorderThickness = new Thickness(0);
            BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.Black);
            Resizing = false;
            ResizeMode = ResizeMode.NoResize;
            Background = new SolidColorBrush(System.Windows.Media.Colors.White);
            Width = 100;
            Height = 100;

            DisplayText = new Label();

            StackPanel spanel = new StackPanel();

            spanel.Orientation = Orientation.Vertical;
            spanel.Margin = new Thickness(0);
            spanel.Children.Add(DisplayText);

            Content = spanel;

            cm = new ContextMenu();

            MenuItem cancelItem = new MenuItem();
            cancelItem.Header = "Cancel";
            cancelItem.Click += new RoutedEventHandler(cancelItem_Click);
            cm.Items.Add(cancelItem);
            ContextMenu = cm;

            MouseLeftButtonDown += new MouseButtonEventHandler(TMoveWindow_MouseLeftButtonDown);
            MouseLeftButtonUp += new MouseButtonEventHandler(TMoveWindow_MouseLeftButtonUp);
            MouseRightButtonDown += new MouseButtonEventHandler(TMoveWindow_MouseRightButtonDown);
            MouseDoubleClick += new MouseButtonEventHandler(TMoveWindow_MouseDoubleClick);
            MouseMove += new MouseEventHandler(TMoveWindow_MouseMove);
            
        }

        void TMoveWindow_MouseMove(object sender, MouseEventArgs e)
        {
            if (Resizing)
            {
                // Y is relative to the window top, so dragging above it gives a negative Y that
                // grows Height while Top follows the pointer's screen position.
                if (ResizeDirection == Direction.North)
                {
                    Height = Height - e.MouseDevice.GetPosition(this).Y;
                    Top = PointToScreen(e.MouseDevice.GetPosition(this)).Y;
                }
                else if (ResizeDirection == Direction.South)
                {
                    // Dragging the bottom edge sets Height directly to the pointer's distance from
                    // the top.
                    Height = e.MouseDevice.GetPosition(this).Y;
                }
            }
            else
            {
                Point ptMousePos = e.MouseDevice.GetPosition(this);
                // A band of 3 pixels at the top and bottom counts as a resize edge.
                if (Convert.ToInt32(ptMousePos.Y) > Height - 3 || Convert.ToInt32(e.MouseDevice.GetPosition(this).Y) < 3)
                {
                    Cursor = System.Windows.Input.Cursors.SizeNS;
                }
                else
                {
                    Cursor = System.Windows.Input.Cursors.Arrow;
                }
            }
            e.Handled = true;
        }

        void cancelItem_Click(object sender, RoutedEventArgs e)
        {
            CancelAppt(0, 0);
        }

        void TMoveWindow_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Packs Top into the high part and the horizontal centre into the low part: Top 100,
            // Left 200 and Width 80 give 100*65536 + 240 = 6553840.
            Dropping(Convert.ToUInt32(this.Height), Convert.ToInt32(Top) * 65536 + Convert.ToInt32(Left + (Width / 2)));
            e.Handled = true;
        }
        
        void TMoveWindow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The cursor set by MouseMove shows whether this press is on a resize edge.
            if (Cursor == System.Windows.Input.Cursors.SizeNS)
            {
                Point ptMousePos = e.MouseDevice.GetPosition(this);
                if (Convert.ToInt32(ptMousePos.Y) > Height - 3)
                {
                    ResizeDirection = Direction.South;
                }
                else if (Convert.ToInt32(e.MouseDevice.GetPosition(this).Y) < 3)
                {
                    ResizeDirection = Direction.North;
                }
                // Resizing starts only if capture succeeds, so that moves outside the window still
                // reach MouseMove.
                if (CaptureMouse())
                {
                    Resizing = true;
                }
            }
            else
            {
                // A press anywhere else drags the whole window.
                DragMove();
            }
            e.Handled = true;
        }
        
        void TMoveWindow_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing capture here stops resize moves; a plain drag leaves Resizing false and
            // needs nothing.
            if (Resizing)
            {
                Resizing = false;
                ResizeDirection = Direction.None;
                ReleaseMouseCapture();
            }
        }

        void TMoveWindow_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Anchors the menu to this window before opening it.
            ContextMenu.PlacementTarget = this;
            ContextMenu.IsOpen = true;
            e.Handled = true;
        }
    }
}
