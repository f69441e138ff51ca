// Stand-in for the Krypton Navigator (outside code that no registry serves), with only the members
// the suite calls: a navigator is a Windows Forms TabControl whose tabs each hold one KryptonPage.
// Adding the first page selects it; removing the selected page selects another; a right click on
// the tabs shows the navigator's context menu.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace ComponentFactory.Krypton.Navigator
{
    public enum ButtonDisplay
    {
        Hide
    }

    public enum ButtonDisplayLogic
    {
        None
    }

    public enum BarMultiline
    {
        Singleline,
        Multiline
    }

    public enum CloseButtonAction
    {
        None,
        RemovePage
    }

    public class CloseActionEventArgs : EventArgs
    {
        public CloseActionEventArgs(KryptonPage item, CloseButtonAction action)
        {
            Item = item;
            Action = action;
        }

        public KryptonPage Item { get; private set; }
        public CloseButtonAction Action { get; set; }
    }

    public class ShowContextMenuArgs : CancelEventArgs
    {
        public ShowContextMenuArgs(KryptonContextMenu menu)
        {
            KryptonContextMenu = menu;
        }

        public KryptonContextMenu KryptonContextMenu { get; set; }
    }

    /// <summary>
    /// A page of a navigator; its Text is the tab's text and its context menu shows on a right
    /// click anywhere in it.
    /// </summary>
    public class KryptonPage : Panel
    {
        KryptonContextMenu menu;

        public KryptonPage()
        {
            ControlAdded += (sender, e) => { if (menu != null) e.Control.ContextMenuStrip = menu.Strip; };
        }

        public string TextTitle { get; set; }
        public string TextDescription { get; set; }
        public string ToolTipTitle { get; set; }
        public string ToolTipBody { get; set; }

        public KryptonContextMenu KryptonContextMenu
        {
            get { return menu; }
            set
            {
                menu = value;
                ContextMenuStrip = menu == null ? null : menu.Strip;
                foreach (Control child in Controls)
                    child.ContextMenuStrip = ContextMenuStrip;
            }
        }
    }

    public class ButtonSpecNavigator
    {
        public string ExtraText { get; set; }
        public Image Image { get; set; }
        public string Text { get; set; }
        public string ToolTipBody { get; set; }
        public string UniqueName { get; set; }
    }

    public class NavigatorButton
    {
        internal NavigatorButton()
        {
            CloseButton = new ButtonSpecNavigator();
            ContextButton = new ButtonSpecNavigator();
            NextButton = new ButtonSpecNavigator();
            PreviousButton = new ButtonSpecNavigator();
        }

        public ButtonSpecNavigator CloseButton { get; private set; }
        public ButtonSpecNavigator ContextButton { get; private set; }
        public ButtonSpecNavigator NextButton { get; private set; }
        public ButtonSpecNavigator PreviousButton { get; private set; }
        /// <summary>
        /// Only stored in this stub, because the tab control draws no navigator buttons. Krypton
        /// shows or hides the close button, and its other buttons, by these settings.
        /// </summary>
        public ButtonDisplay CloseButtonDisplay { get; set; }
        public ButtonDisplayLogic ButtonDisplayLogic { get; set; }
    }

    public class NavigatorBar
    {
        readonly TabControl tabs;

        internal NavigatorBar(TabControl tabs)
        {
            this.tabs = tabs;
        }

        /// <summary>
        /// Only stored in this stub, and the system draws the tab borders. In Krypton this setting
        /// gives the tabs their border shape.
        /// </summary>
        public TabBorderStyle TabBorderStyle { get; set; }

        public BarMultiline BarMultiline
        {
            get { return tabs.Multiline ? BarMultiline.Multiline : BarMultiline.Singleline; }
            set { tabs.Multiline = value == BarMultiline.Multiline; }
        }
    }

    public class NavigatorHeaderValues
    {
        public string Heading { get; set; }
        public string Description { get; set; }
        public Image Image { get; set; }
    }

    public class NavigatorHeader
    {
        internal NavigatorHeader()
        {
            HeaderValuesPrimary = new NavigatorHeaderValues();
            HeaderValuesSecondary = new NavigatorHeaderValues();
        }

        /// <summary>
        /// Both header value sets are only stored in this stub, and no header is ever shown. A
        /// Krypton navigator in a header mode shows these headings, descriptions and images.
        /// </summary>
        public NavigatorHeaderValues HeaderValuesPrimary { get; private set; }
        public NavigatorHeaderValues HeaderValuesSecondary { get; private set; }
    }

    public class NavigatorToolTips
    {
        readonly TabControl tabs;

        internal NavigatorToolTips(TabControl tabs)
        {
            this.tabs = tabs;
        }

        public bool AllowPageToolTips
        {
            get { return tabs.ShowToolTips; }
            set { tabs.ShowToolTips = value; }
        }
    }

    /// <summary>
    /// The colours of a tab; kept, and drawn by the system.
    /// </summary>
    public class PaletteTabDraw
    {
        public Color BackColor1 { get; set; }
        public Color BackColor2 { get; set; }
        public Color BackColor3 { get; set; }
        public Color BackColor4 { get; set; }
        public Color BackColor5 { get; set; }
        public Color TextColor { get; set; }
    }

    public class PaletteRibbonTab
    {
        internal PaletteRibbonTab()
        {
            TabDraw = new PaletteTabDraw();
        }

        public PaletteTabDraw TabDraw { get; private set; }
    }

    public class PaletteNavigatorState
    {
        internal PaletteNavigatorState()
        {
            RibbonTab = new PaletteRibbonTab();
        }

        public PaletteRibbonTab RibbonTab { get; private set; }
    }

    public class KryptonPageCollection : IEnumerable<KryptonPage>
    {
        readonly KryptonNavigator navigator;
        readonly List<KryptonPage> pages = new List<KryptonPage>();

        internal KryptonPageCollection(KryptonNavigator navigator)
        {
            this.navigator = navigator;
        }

        public int Count
        {
            get { return pages.Count; }
        }

        public KryptonPage this[int index]
        {
            get { return pages[index]; }
        }

        public void Add(KryptonPage page)
        {
            Insert(pages.Count, page);
        }

        public void AddRange(KryptonPage[] range)
        {
            foreach (KryptonPage page in range)
                Add(page);
        }

        public void Insert(int index, KryptonPage page)
        {
            // In this stub the tab takes ToolTipTitle once, when the page is inserted, and later
            // changes are not followed. ToolTipBody, TextTitle and TextDescription are never
            // shown, whereas Krypton page tooltips show the title together with the body.
            TabPage tab = new TabPage(page.Text) { ToolTipText = page.ToolTipTitle };
            page.Dock = DockStyle.Fill;
            tab.Controls.Add(page);
            page.TextChanged += (sender, e) => tab.Text = page.Text;
            pages.Insert(index, page);
            navigator.Tabs.TabPages.Insert(index, tab);
            navigator.SyncSelection();
        }

        public void Remove(KryptonPage page)
        {
            int index = pages.IndexOf(page);
            if (index < 0)
                return;
            pages.RemoveAt(index);
            navigator.Tabs.TabPages.RemoveAt(index);
            navigator.SyncSelection();
        }

        public void Clear()
        {
            pages.Clear();
            navigator.Tabs.TabPages.Clear();
            navigator.SyncSelection();
        }

        public bool Contains(KryptonPage page)
        {
            return pages.Contains(page);
        }

        public int IndexOf(KryptonPage page)
        {
            return pages.IndexOf(page);
        }

        public void CopyTo(KryptonPage[] array, int index)
        {
            pages.CopyTo(array, index);
        }

        public IEnumerator<KryptonPage> GetEnumerator()
        {
            return pages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class KryptonNavigator : Control, ISupportInitialize
    {
        internal readonly TabControl Tabs = new TabControl { Dock = DockStyle.Fill };
        KryptonPage selected;

        public KryptonNavigator()
        {
            Controls.Add(Tabs);
            Pages = new KryptonPageCollection(this);
            Bar = new NavigatorBar(Tabs);
            Button = new NavigatorButton();
            Header = new NavigatorHeader();
            ToolTips = new NavigatorToolTips(Tabs);
            OverrideFocus = new PaletteNavigatorState();
            StateCommon = new PaletteNavigatorState();
            StateDisabled = new PaletteNavigatorState();
            StateNormal = new PaletteNavigatorState();
            StatePressed = new PaletteNavigatorState();
            StateSelected = new PaletteNavigatorState();
            StateTracking = new PaletteNavigatorState();
            Tabs.SelectedIndexChanged += (sender, e) => SyncSelection();
            Tabs.MouseUp += (sender, e) =>
            {
                if (e.Button != MouseButtons.Right)
                    return;
                ShowContextMenuArgs args = new ShowContextMenuArgs(KryptonContextMenu);
                if (ShowContextMenu != null)
                    ShowContextMenu(this, args);
                if (!args.Cancel && args.KryptonContextMenu != null)
                    args.KryptonContextMenu.Strip.Show(Tabs, e.Location);
            };
        }

        public KryptonPageCollection Pages { get; private set; }
        public NavigatorBar Bar { get; private set; }
        public NavigatorButton Button { get; private set; }
        public NavigatorHeader Header { get; private set; }
        public NavigatorToolTips ToolTips { get; private set; }
        public KryptonContextMenu KryptonContextMenu { get; set; }
        public PaletteNavigatorState OverrideFocus { get; private set; }
        public PaletteNavigatorState StateCommon { get; private set; }
        public PaletteNavigatorState StateDisabled { get; private set; }
        public PaletteNavigatorState StateNormal { get; private set; }
        public PaletteNavigatorState StatePressed { get; private set; }
        public PaletteNavigatorState StateSelected { get; private set; }
        public PaletteNavigatorState StateTracking { get; private set; }

        public event EventHandler SelectedPageChanged;
#pragma warning disable 67
        /// <summary>
        /// Declared but never raised in this stub, because no close button is drawn on the tabs.
        /// Krypton raises it when a page's close button is pressed.
        /// </summary>
        public event EventHandler<CloseActionEventArgs> CloseAction;
#pragma warning restore 67
        public event EventHandler<ShowContextMenuArgs> ShowContextMenu;

        public KryptonPage SelectedPage
        {
            get { return Tabs.SelectedIndex >= 0 && Tabs.SelectedIndex < Pages.Count ? Pages[Tabs.SelectedIndex] : null; }
            set
            {
                int index = Pages.IndexOf(value);
                if (index >= 0)
                    Tabs.SelectedIndex = index;
                SyncSelection();
            }
        }

        public int SelectedIndex
        {
            get { return Tabs.SelectedIndex; }
            set { Tabs.SelectedIndex = value; SyncSelection(); }
        }

        /// <summary>
        /// Keeps a page selected while there are pages, and tells of each change of selection.
        /// </summary>
        internal void SyncSelection()
        {
            if (Tabs.SelectedIndex < 0 && Pages.Count > 0)
                Tabs.SelectedIndex = 0;
            KryptonPage page = SelectedPage;
            if (page == selected)
                return;
            selected = page;
            if (SelectedPageChanged != null)
                SelectedPageChanged(this, EventArgs.Empty);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace ExtendedRenderer
{
    /// <summary>
    /// Stand-in for the extended renderer's list view: a Windows Forms ListView.
    /// </summary>
    public class KryptonListView : ListView
    {
    }
}
