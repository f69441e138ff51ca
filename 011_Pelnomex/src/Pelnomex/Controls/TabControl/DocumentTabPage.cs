using System;
using System.Reflection;
using System.Windows.Forms;
using AxSHDocVw;
using Missing = System.Reflection.Missing;

namespace Pelnomex.Controls.TabControl
{
    /// <summary>
    /// Provides a TabPage type used by KryptonPageList to display documents. Each instance contains one webbrowser.
    /// </summary>
    public class DocumentTabPage : BaseTabPage
    {
        #region Declarations
        /// <summary>
        /// The browser stays null until BeginTabLayOut runs, so AddItem called before layout
        /// throws.
        /// </summary>
        private AxWebBrowser axPDFWebBrowser;
        /// <summary>
        /// AddItem clears this before each navigation and the completion handler fills it again, so
        /// it is null while a navigation is pending.
        /// </summary>
        private object oDocument;
        private object m_tag;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the Type of Tab being handled by this control. Returns TabType.DocumentTabPage
        /// </summary>
        public override TabType TypeOfTab
        {
            get { return TabType.DocumentTabPage; }
        }
        /// <summary>
        /// Gets or sets the Tag of this TabPage. Can be whatever the user wants to place in here.
        /// </summary>
        public override object TabTag
        {
            get { return m_tag; }
            set { m_tag = value; }
        }

        /// <summary>
        /// Can this tab page be removed by the Tab Manager
        /// </summary>
        public override bool CanRemove
        {
            get { return true; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// SIZE constructor
        /// </summary>
        /// <param name="size"></param>
        public DocumentTabPage(System.Drawing.Size size)
            : base(size)
        { }
        #endregion

        /// <summary>
        /// Initialize the Control method; creates the WebBrowser instance as well as adds events to the webbrowser.
        /// </summary>
        public override void BeginTabLayOut()
        {
            axPDFWebBrowser = new AxWebBrowser();
            ((System.ComponentModel.ISupportInitialize)(this.axPDFWebBrowser)).BeginInit();
            // Layout is suspended while the browser is set up. ResumeLayout(false) forces no
            // layout pass, because the browser is only parented later in EndTabLayOut.
            SuspendLayout();
            axPDFWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            axPDFWebBrowser.Enabled = true;
            axPDFWebBrowser.Location = new System.Drawing.Point(0, 0);
            // Dock Fill overrides Location and Size once the browser is parented; these values are
            // only initial bounds.
            axPDFWebBrowser.Size = new System.Drawing.Size(419, 344);
            axPDFWebBrowser.TabIndex = 2;
            // The handler is attached before the control is added, so the first navigation started
            // by AddItem is already observed.
            axPDFWebBrowser.NavigateComplete2 += AXPdfWebBrowserNavigateComplete2;
            ((System.ComponentModel.ISupportInitialize)(this.axPDFWebBrowser)).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Called when the Request of this instance has been navigated to via AddItem
        /// </summary>
        /// <param name="sender">Unused</param>
        /// <param name="e">E.pDisp contains instance of webbrowser</param>
        public void AXPdfWebBrowserNavigateComplete2(object sender, DWebBrowserEvents2_NavigateComplete2Event e)
        {
            //Reads the Document object of the navigated browser and the name of its viewer application
            object ieObj = e.pDisp;
            // The browser from e.pDisp is read late-bound through IDispatch. NavigateComplete2
            // fires per frame as well, so this can be a frame's browser rather than the top-level
            // one.
            oDocument = ieObj.GetType().InvokeMember("Document", BindingFlags.GetProperty, null, ieObj, null);
            var oView = ieObj.GetType().InvokeMember("Application", BindingFlags.GetProperty, null, oDocument, null);

            ieObj.GetType().InvokeMember("Name", BindingFlags.GetProperty, null, oView, null);
        }

        /// <summary>
        /// Completes the Control Layout Process by adding the webbrowser object to the Controls Collection
        /// </summary>
        public override void EndTabLayOut()
        {
            // Must follow BeginTabLayOut, which creates the browser. Only after this does it get a
            // parent and fill the page.
            Controls.Add(axPDFWebBrowser);
        }

        /// <summary>
        /// Adds a document by path to this tab - navigates the webbrowser to the supplied path.
        /// </summary>
        /// <param name="obj">object that will be added</param>
        /// <param name="flag">Not Used</param>
        public override void AddItem(object obj, bool flag)
        {
            // Missing.Value stands in for the four optional COM arguments (flags, target frame,
            // post data, headers), so the browser uses its defaults.
            object missing = Missing.Value;
            oDocument = null;
            // Any object is accepted and turned into a path or URL through ToString; a null obj
            // throws NullReferenceException.
            axPDFWebBrowser.Navigate(obj.ToString(), ref missing, ref missing, ref missing, ref missing);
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
