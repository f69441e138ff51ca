// Stand-in for the Krypton Toolkit (outside code that no registry serves), with only the members
// the suite calls. Each control is the plain Windows Forms control it extends; its Values and
// State objects pass their settings on to that control. A header group is a panel between a
// primary and a secondary header bar.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public enum PaletteModeManager
    {
        ProfessionalSystem
    }

    public enum PaletteRelativeAlign
    {
        Near,
        Center,
        Far,
        Inherit
    }

    /// <summary>
    /// Holds the palette the Krypton controls are drawn with; the plain controls use the system's.
    /// </summary>
    public class KryptonManager : Component
    {
        public PaletteModeManager GlobalPaletteMode { get; set; }
    }

    public class KryptonForm : Form
    {
    }

    /// <summary>
    /// Images a button shows when checked; the plain button shows only Values.Image.
    /// </summary>
    public class CheckButtonImageStates
    {
        public Image ImageCheckedNormal { get; set; }
        public Image ImageCheckedPressed { get; set; }
        public Image ImageCheckedTracking { get; set; }
    }

    /// <summary>
    /// Text, extra text and image of a control, shown by the control itself.
    /// </summary>
    public class ContentValues
    {
        readonly Control owner;
        readonly Action<Image> setImage;
        string extraText = "";

        internal ContentValues(Control owner, Action<Image> setImage)
        {
            this.owner = owner;
            this.setImage = setImage;
        }

        public string Text
        {
            get { return owner.Text; }
            set { owner.Text = value; }
        }

        public string ExtraText
        {
            get { return extraText; }
            set { extraText = value ?? ""; }
        }

        public Image Image
        {
            set { setImage(value); }
        }

        public Color ImageTransparentColor { get; set; }
    }

    public class ButtonValues : ContentValues
    {
        internal ButtonValues(ButtonBase owner) : base(owner, image => owner.Image = image)
        {
            ImageStates = new CheckButtonImageStates();
        }

        public CheckButtonImageStates ImageStates { get; private set; }
    }

    public class KryptonButton : Button
    {
        public KryptonButton()
        {
            Values = new ButtonValues(this);
            TextImageRelation = TextImageRelation.ImageBeforeText;
        }

        public ButtonValues Values { get; private set; }
    }

    /// <summary>
    /// Font and alignment of a text, applied to the label that shows it.
    /// </summary>
    public class PaletteContentText
    {
        readonly Label owner;
        PaletteRelativeAlign horizontal = PaletteRelativeAlign.Near;
        PaletteRelativeAlign vertical = PaletteRelativeAlign.Center;

        internal PaletteContentText(Label owner)
        {
            this.owner = owner;
        }

        public Font Font
        {
            set { owner.Font = value; }
        }

        public PaletteRelativeAlign TextH
        {
            set { horizontal = value; Align(); }
        }

        public PaletteRelativeAlign TextV
        {
            set { vertical = value; Align(); }
        }

        void Align()
        {
            int column = horizontal == PaletteRelativeAlign.Center ? 1 : horizontal == PaletteRelativeAlign.Far ? 2 : 0;
            int row = vertical == PaletteRelativeAlign.Near ? 0 : vertical == PaletteRelativeAlign.Far ? 2 : 1;
            owner.TextAlign = (ContentAlignment)(1 << (row * 4 + column));
        }
    }

    /// <summary>
    /// The short text (heading) and long text (description) of a content.
    /// </summary>
    public class PaletteContent
    {
        internal PaletteContent(Label shortText, Label longText)
        {
            ShortText = new PaletteContentText(shortText);
            LongText = new PaletteContentText(longText);
        }

        public PaletteContentText ShortText { get; private set; }
        public PaletteContentText LongText { get; private set; }
    }

    public class KryptonLabel : Label
    {
        public KryptonLabel()
        {
            Values = new ContentValues(this, image => Image = image);
            StateCommon = new PaletteContent(this, this);
            StateNormal = StateCommon;
        }

        public ContentValues Values { get; private set; }
        public PaletteContent StateCommon { get; private set; }
        public PaletteContent StateNormal { get; private set; }
    }
}
