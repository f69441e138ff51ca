using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Toolkit;

namespace Pelnomex.Controls.TabControl
{
    /// <summary>
    /// Provides a base implementation of a KryptonPage used within Pelnomex.Controls as a TabPage, provides custom methods and methods inherited from KryptonPage
    /// </summary>
    public abstract class BaseTabPage : KryptonPage
    {
        #region Declarations
        private KryptonPage m_apage;
        /// <summary>
        /// Name fields start as empty strings, so TabName and DisplayName return "" until set; the
        /// description has no initializer and stays null until TabDescription is assigned.
        /// </summary>
        private string m_tabname = "";
        private string m_tabdisplayname = "";
        private string m_tab_description;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the type of TabPage being handled by this control.
        /// </summary>
        public abstract TabType TypeOfTab
        {
            // Each derived page returns one fixed value, so callers can tell page kinds apart
            // without type checks.
            get;
        }

        #region Name/Display Name Handling
        /// <summary>
        /// Gets or sets the name of the TabPage being used by this control
        /// </summary>
        public virtual string TabName { get { return m_tabname; } set { m_tabname = value; Name = m_tabname; TextTitle = m_tabname; } }
        /// <summary>
        /// Gets or sets the display name of this TabPage being used by this control
        /// </summary>
        public virtual string DisplayName { get { return m_tabdisplayname; } set { m_tabdisplayname = value; Text = m_tabdisplayname; } }
        #endregion

        #region Miscellaneous Properties
        /// <summary>
        /// Gets or sets a unique TabId for this TabPage. Can be used for confirming uniqueness of Tabs within a TabControl
        /// </summary>
        public virtual int TabId { get; set; }

        /// <summary>
        /// Gets or sets the tag of this tab object. Can be used to store specific information about the Tab such as the table that information was loaded from, etc.
        /// </summary>
        public abstract object TabTag { get; set; }
        /// <summary>
        /// Gets or sets the ObjectCount of this tab (how many Items/Requests/Metrics/Entity are loaded into this Tab)
        /// </summary>
        public virtual int ObjectCount { get; set; }
        /// <summary>
        /// Gets whether this TabPage can be removed by the user or whether it should be an label/single-item tab
        /// </summary>
        public abstract bool CanRemove { get; }
        /// <summary>
        /// Gets or sets the KryptonContextMenuItem associated with this tab page.
        /// </summary>
        public KryptonContextMenuItem ContextItem { get; set; }

        /// <summary>
        /// Gets or sets whether this TabPage is protected from being deleted
        /// </summary>
        public virtual bool IsProtected { get; set; }

        /// <summary>
        /// Gets or sets the tab description to be used in CONTEXT Menus while using the tabs.
        /// </summary>
        public virtual string TabDescription
        {
            get { return m_tab_description; }
            // The tooltip title comes from the display name at the moment the description is set.
            // Set DisplayName first, because changing it later does not update ToolTipTitle.
            set { m_tab_description = value; ToolTipTitle = m_tabdisplayname; ToolTipBody = m_tab_description; }
        }

        /// <summary>
        /// Gets or sets the parent size of the container control this TabPage belongs to
        /// </summary>
        protected Size ParentSize { get; set; }
        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// Default BaseTabPage creation - defaults to not being protected (can be removed) initializes a TabPage that is the size of the parent control
        /// </summary>
        /// <param name="size">Size of Parent Control</param>
        public BaseTabPage(Size size)
        {
            // This page, and a separate KryptonPage, take the parent's size.
            Width = size.Width;
            Height = size.Height;
            m_apage = new KryptonPage();
            // Kept for derived classes as the parent size at construction; it is not refreshed if
            // the container is resized later.
            ParentSize = size;
            m_apage.Width = size.Width;
            m_apage.Height = size.Height;
        }
        #endregion

        /// <summary>
        /// Performs the actions required to layout/construct this TabPage. Must be implemented by all derivatives.
        /// </summary>
        public abstract void BeginTabLayOut();
        
        /// <summary>
        /// Performs the actions required to complete the layout/construction of this TabPage. Must be implemented by all derivatives.
        /// </summary>
        public abstract void EndTabLayOut();

        /// <summary>
        /// Handles Adding an item to this Tab
        /// </summary>
        /// <param name="obj">Object to add</param>
        /// <param name="flag">SELECTED State</param>
        public abstract void AddItem(object obj, bool flag);
        /// <summary>
        /// Handles Adding and AdditionalItem (such as a Username to a Requests tab)
        /// </summary>
        /// <param name="obj">Object to add</param>
        /// <param name="flag">SELECTED State</param>
        /// <param name="ex">Additional field object</param>
        public virtual void AddItemEx(object obj, bool flag, object ex) {}

        /// <summary>
        /// Handles Moving an item within this tab
        /// </summary>
        /// <param name="obj">Object to move</param>
        public abstract void MoveItem(object obj);

        /// <summary>
        /// Handles Renaming an Item withing this tab
        /// </summary>
        /// <param name="oldName">Old Name</param>
        /// <param name="newName">New Name</param>
        public virtual void RenameItem(string oldName, string newName) {}
        /// <summary>
        /// Handles Renaming an Item w/additional attribute information withing this tab
        /// </summary>
        /// <param name="oldName">Old Name</param>
        /// <param name="newName">New Name</param>
        /// <param name="ex">Additional field object</param>
        public virtual void RenameItemEx(string oldName, string newName, object ex) {}

        /// <summary>
        /// Handles Removing an Item from this tab
        /// </summary>
        /// <param name="obj">Object to remove</param>
        public abstract void RemoveItem(object obj);
        /// <summary>
        /// Handles Clearing all Items from this Tab
        /// </summary>
        public abstract void ClearItem();

        /// <summary>
        /// Sets Miscellaneous options
        /// </summary>
        /// <param name="args">[Parameters] Various...</param>
        public abstract void SetOption(params object[] args);

        /// <summary>
        /// Checks if an Item exists in this Tab by Name or ID (Name can contain just the ID, just the name, or both)
        /// </summary>
        /// <param name="Name">Name to search on</param>
        /// <returns>Boolean</returns>
        public virtual bool ContainsItem(string Name)
        {
            // Pages that don't override this report every name as absent, so any duplicate check
            // built on it always passes for them.
            return false;
        }

        #region Pass-thru methods to handle passing embedded controls through to KryptonPage
        /// <summary>
        /// Gives derived classes a protected way to add child controls to this page's own
        /// collection, the same one EndTabLayOut overrides fill.
        /// </summary>
        protected void AddControl(Control c)
        {
            Controls.Add(c);
        }
        protected void RemoveControl(Control c)
        {
            Controls.Remove(c);
        } 
        #endregion
    }
}
