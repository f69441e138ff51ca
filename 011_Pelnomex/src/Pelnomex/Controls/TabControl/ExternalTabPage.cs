using System;
using System.Diagnostics;
using ComponentFactory.Krypton.Toolkit;
using Pelnomex.Controls.Properties;

namespace Pelnomex.Controls.TabControl
{
    /// <summary>
    /// Provides a TabPage that holds the Process of an external program (exe) and shows an informational label control.
    /// </summary>
    public class ExternalTabPage : BaseTabPage
    {
        #region Properties

        #region Field Properties

        /// <summary>
        /// Gets or sets the Process object assoicated with this external (exe) tabpage
        /// </summary>
        public Process Proc { get; set; }
        #endregion

        #region Class Properties
        /// <summary>
        /// Gets or sets the Tab Type of this class instance
        /// </summary>
        public override TabType TypeOfTab
        {
            get { return TabType.ExternalTabPage; }
        }
        /// <summary>
        /// Gets or sets the Tag field of this instance
        /// </summary>
        public override object TabTag
        {
            get { return m_tag; }
            set { m_tag = value; }
        }
        /// <summary>
        /// Determines whether this instance can be removed.
        /// </summary>
        public override bool CanRemove
        {
            // Removal is always allowed. Nothing in this class starts, stops or disposes Proc, so
            // whoever removes the tab owns ending the process.
            get { return true; }
        }
        #endregion

        #endregion

        #region Declarations

        /// <summary>
        /// The label stays null until BeginTabLayOut runs; SetLabelText checks for that.
        /// </summary>
        private KryptonLabel lblInfo;
        private object m_tag;
        #endregion

        /// <summary>
        /// SIZE Constructor
        /// </summary>
        /// <param name="size"></param>
        public ExternalTabPage(System.Drawing.Size size) : base(size)
        { }
        /// <summary>
        /// Build the TabPage using a default Label and initializing it to occupy the entire space.
        /// </summary>
        public override void BeginTabLayOut()
        {
            // Creates the label but does not parent it; EndTabLayOut adds it, so the two calls
            // must run in that order.
            lblInfo = new KryptonLabel();
            lblInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            lblInfo.Location = new System.Drawing.Point(0, 0);
            // The control name is the localized loading text, so it changes with the UI culture.
            // Don't look the label up by a fixed name.
            lblInfo.Name = Resources.LoadingTxt;
            // Dock Fill overrides this size once the label is parented; it is only the initial
            // bound.
            lblInfo.Size = new System.Drawing.Size(452, 405);
            lblInfo.StateNormal.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // Centering on both axes keeps the message in the middle of the page at any size.
            lblInfo.StateNormal.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            lblInfo.StateNormal.ShortText.TextV = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            lblInfo.TabIndex = 0;
            // KryptonLabel.Text and Values.Text hold the same value. The Values.Text assignment
            // below replaces this, so the loading text is what shows.
            lblInfo.Text = Resources.ExternalAppMsg;
            lblInfo.Values.ExtraText = "";
            lblInfo.Values.Image = null;
            lblInfo.Values.Text = Resources.LoadingTxt;
        }

        /// <summary>
        /// Add the default label to the Control Collection
        /// </summary>
        public override void EndTabLayOut()
        {
            Controls.Add(lblInfo);
        }

        /// <summary>
        /// Changes the text that the default Label control uses to display its text
        /// </summary>
        /// <param name="text">Text</param>
        public void SetLabelText(string text)
        {
            // Calls made before BeginTabLayOut are silently dropped, not queued; text set that
            // early is never shown.
            if (lblInfo != null)
            {
                lblInfo.Text = text;
            }
        }

        /// <summary>
        /// Not Supported
        /// </summary>
        /// <param name="obj">N/A</param>
        /// <param name="flag">N/A</param>
        public override void AddItem(object obj, bool flag)
        {
        }
        /// <summary>
        /// Not Supported
        /// </summary>
        /// <param name="obj">N/A</param>
        public override void MoveItem(object obj)
        {
        }
        /// <summary>
        /// Not Supported
        /// </summary>
        /// <param name="obj">N/A</param>
        public override void RemoveItem(object obj)
        {
        }
        /// <summary>
        /// Not Supported
        /// </summary>
        public override void ClearItem()
        {
        }

        /// <summary>
        /// Not Supported
        /// </summary>
        /// <param name="args">N/A</param>
        public override void SetOption(params object[] args)
        {
        }
    }
}
