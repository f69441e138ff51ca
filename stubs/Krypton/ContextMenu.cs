// Stand-in for the Krypton Toolkit's context menus (see Toolkit.cs): the menu is shown as a
// Windows Forms ContextMenuStrip, built from its items each time it opens.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// Keeps menu items as a tree of components and turns them into ToolStrip items only when the
    /// strip opens. Each item class adds its own ToolStrip items, and an item that is not visible
    /// adds none.
    /// </summary>
    public abstract class KryptonContextMenuItemBase : Component
    {
        internal abstract void AddTo(ToolStripItemCollection strip);
    }

    public class KryptonContextMenuCollection : Collection<KryptonContextMenuItemBase>
    {
        public void AddRange(KryptonContextMenuItemBase[] items)
        {
            foreach (KryptonContextMenuItemBase item in items)
                Add(item);
        }

        internal void AddTo(ToolStripItemCollection strip)
        {
            foreach (KryptonContextMenuItemBase item in this)
                item.AddTo(strip);
        }
    }

    public class KryptonContextMenu : Component
    {
        ContextMenuStrip strip;

        public KryptonContextMenu()
        {
            Items = new KryptonContextMenuCollection();
        }

        public KryptonContextMenuCollection Items { get; private set; }
        public object Tag { get; set; }
        public event CancelEventHandler Opening;
        public event CancelEventHandler Closing;
        public event ToolStripDropDownClosedEventHandler Closed;

        /// <summary>
        /// The menu as it is shown; Opening may change the items before they are built.
        /// </summary>
        public ContextMenuStrip Strip
        {
            get
            {
                if (strip == null)
                {
                    strip = new ContextMenuStrip();
                    strip.Items.Add(new ToolStripSeparator());
                    strip.Opening += (sender, e) =>
                    {
                        e.Cancel = false;
                        if (Opening != null)
                            Opening(this, e);
                        strip.Items.Clear();
                        Items.AddTo(strip.Items);
                    };
                    strip.Closing += (sender, e) => { if (Closing != null) Closing(this, e); };
                    strip.Closed += (sender, e) => { if (Closed != null) Closed(this, e); };
                }
                return strip;
            }
        }
    }

    public class KryptonContextMenuHeading : KryptonContextMenuItemBase
    {
        public string Text { get; set; }

        internal override void AddTo(ToolStripItemCollection strip)
        {
            strip.Add(new ToolStripLabel(Text) { Font = new Font(SystemFonts.MenuFont, FontStyle.Bold) });
        }
    }

    public class KryptonContextMenuSeparator : KryptonContextMenuItemBase
    {
        internal override void AddTo(ToolStripItemCollection strip)
        {
            strip.Add(new ToolStripSeparator());
        }
    }

    /// <summary>
    /// A group of items, shown in line with the items around it.
    /// </summary>
    public class KryptonContextMenuItems : KryptonContextMenuItemBase
    {
        public KryptonContextMenuItems()
        {
            Items = new KryptonContextMenuCollection();
        }

        public KryptonContextMenuCollection Items { get; private set; }

        internal override void AddTo(ToolStripItemCollection strip)
        {
            Items.AddTo(strip);
        }
    }

    public class KryptonContextMenuItem : KryptonContextMenuItemBase
    {
        public KryptonContextMenuItem()
        {
            Items = new KryptonContextMenuCollection();
            Enabled = true;
            Visible = true;
        }

        public string Text { get; set; }
        public Image Image { get; set; }
        /// <summary>
        /// ImageTransparentColor is stored but never applied, so that colour stays visible in the
        /// image; Krypton draws it transparent.
        /// </summary>
        public Color ImageTransparentColor { get; set; }
        public object Tag { get; set; }
        public bool Enabled { get; set; }
        public bool Visible { get; set; }

        /// <summary>
        /// The sub-menu's items.
        /// </summary>
        public KryptonContextMenuCollection Items { get; private set; }

        public event EventHandler Click;

        public void PerformClick()
        {
            if (Enabled && Click != null)
                Click(this, EventArgs.Empty);
        }

        internal override void AddTo(ToolStripItemCollection strip)
        {
            if (!Visible)
                return;
            ToolStripMenuItem item = new ToolStripMenuItem(Text, Image) { Enabled = Enabled };
            item.Click += (sender, e) => PerformClick();
            Items.AddTo(item.DropDownItems);
            strip.Add(item);
        }
    }
}
