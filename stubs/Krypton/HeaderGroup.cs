// Stand-in for the Krypton Toolkit's header group, text boxes and their palette settings (see
// Toolkit.cs).
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// Builds the header group from plain Windows Forms controls: two docked bars, each with a
    /// picture, a heading label, a description label and a row of buttons, around a panel that
    /// fills the rest. The values and palette objects read and write those bars' controls directly.
    /// </summary>
    public enum HeaderStyle
    {
        Primary,
        Secondary
    }

    public enum PaletteDrawBorders
    {
        TopLeftRight,
        BottomLeftRight
    }

    public enum TabBorderStyle
    {
        SlantEqualFar
    }

    public class PaletteBorder
    {
        /// <summary>
        /// DrawBorders is stored but has no effect, because every bar is drawn as a flat coloured
        /// panel; Krypton uses it to choose which borders are drawn.
        /// </summary>
        public PaletteDrawBorders DrawBorders { get; set; }
    }

    public class PaletteHeader
    {
        internal PaletteHeader(HeaderBar bar)
        {
            Border = new PaletteBorder();
            Content = new PaletteContent(bar.Heading, bar.Description);
        }

        public PaletteBorder Border { get; private set; }
        public PaletteContent Content { get; private set; }
    }

    public class PaletteHeaderGroup
    {
        internal PaletteHeaderGroup(HeaderBar primary, HeaderBar secondary)
        {
            HeaderPrimary = new PaletteHeader(primary);
            HeaderSecondary = new PaletteHeader(secondary);
        }

        public PaletteHeader HeaderPrimary { get; private set; }
        public PaletteHeader HeaderSecondary { get; private set; }
    }

    /// <summary>
    /// A header bar: image, heading, description and the header's buttons.
    /// </summary>
    class HeaderBar : Panel
    {
        internal readonly PictureBox Picture = new PictureBox { Dock = DockStyle.Left, Width = 20, SizeMode = PictureBoxSizeMode.CenterImage };
        internal readonly Label Heading = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true };
        internal readonly Label Description = new Label { Dock = DockStyle.Right, AutoSize = true, TextAlign = ContentAlignment.MiddleRight };
        internal readonly FlowLayoutPanel Buttons = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, WrapContents = false };

        internal HeaderBar(DockStyle dock)
        {
            Dock = dock;
            Height = 24;
            BackColor = SystemColors.ControlDark;
            ForeColor = SystemColors.ControlLightLight;
            Controls.AddRange(new Control[] { Heading, Description, Buttons, Picture });
        }
    }

    /// <summary>
    /// Heading, description and image of a header.
    /// </summary>
    public class HeaderGroupValues
    {
        readonly HeaderBar bar;

        internal HeaderGroupValues(HeaderBar bar)
        {
            this.bar = bar;
        }

        public string Heading
        {
            get { return bar.Heading.Text; }
            set { bar.Heading.Text = value; }
        }

        public string Description
        {
            get { return bar.Description.Text; }
            set { bar.Description.Text = value; }
        }

        public Image Image
        {
            get { return bar.Picture.Image; }
            set { bar.Picture.Image = value; }
        }

        public Color ImageTransparentColor { get; set; }
    }

    /// <summary>
    /// A button of a header; Click is raised when it is pressed.
    /// </summary>
    public class ButtonSpecHeaderGroup : Component
    {
        internal readonly Button Button = new Button { Size = new Size(22, 22), FlatStyle = FlatStyle.Flat };
        readonly ToolTip tip = new ToolTip();

        public ButtonSpecHeaderGroup()
        {
            Button.FlatAppearance.BorderSize = 0;
            Button.Click += (sender, e) => { if (Click != null) Click(this, e); };
        }

        public event EventHandler Click;

        public Image Image
        {
            get { return Button.Image; }
            set { Button.Image = value; }
        }

        /// <summary>
        /// Text only becomes the button's tooltip, whatever AllowButtonSpecToolTips says; a Krypton
        /// button spec draws its Text on the button.
        /// </summary>
        public string Text
        {
            get { return tip.GetToolTip(Button); }
            set { tip.SetToolTip(Button, value); }
        }

        public string UniqueName { get; set; }
    }

    public class ButtonSpecHeaderGroupCollection : Collection<ButtonSpecHeaderGroup>
    {
        readonly HeaderBar bar;

        internal ButtonSpecHeaderGroupCollection(HeaderBar bar)
        {
            this.bar = bar;
        }

        public void AddRange(ButtonSpecHeaderGroup[] specs)
        {
            foreach (ButtonSpecHeaderGroup spec in specs)
                Add(spec);
        }

        protected override void InsertItem(int index, ButtonSpecHeaderGroup item)
        {
            base.InsertItem(index, item);
            bar.Buttons.Controls.Add(item.Button);
        }
    }

    /// <summary>
    /// The panel of a header group, which holds its content.
    /// </summary>
    public class KryptonGroupPanel : Panel, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>
    /// A panel between a primary header at the top and a secondary header at the bottom.
    /// </summary>
    public class KryptonHeaderGroup : Control, ISupportInitialize
    {
        readonly HeaderBar primary = new HeaderBar(DockStyle.Top);
        readonly HeaderBar secondary = new HeaderBar(DockStyle.Bottom);

        public KryptonHeaderGroup()
        {
            Panel = new KryptonGroupPanel { Dock = DockStyle.Fill };
            Controls.AddRange(new Control[] { Panel, secondary, primary });
            ValuesPrimary = new HeaderGroupValues(primary);
            ValuesSecondary = new HeaderGroupValues(secondary);
            ButtonSpecs = new ButtonSpecHeaderGroupCollection(primary);
            StateCommon = new PaletteHeaderGroup(primary, secondary);
        }

        public KryptonGroupPanel Panel { get; private set; }
        public ButtonSpecHeaderGroupCollection ButtonSpecs { get; private set; }
        public HeaderGroupValues ValuesPrimary { get; private set; }
        public HeaderGroupValues ValuesSecondary { get; private set; }
        public PaletteHeaderGroup StateCommon { get; private set; }
        public bool AllowButtonSpecToolTips { get; set; }
        public bool AutoCollapseArrow { get; set; }
        /// <summary>
        /// Both header styles are stored but have no effect, since both bars get the same system
        /// colours; in Krypton they change how the header looks.
        /// </summary>
        public HeaderStyle HeaderStylePrimary { get; set; }
        public HeaderStyle HeaderStyleSecondary { get; set; }

        public bool HeaderVisiblePrimary
        {
            get { return primary.Visible; }
            set { primary.Visible = value; }
        }

        public bool HeaderVisibleSecondary
        {
            get { return secondary.Visible; }
            set { secondary.Visible = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class KryptonTextBox : TextBox
    {
    }

    public class KryptonRichTextBox : RichTextBox
    {
    }
}
