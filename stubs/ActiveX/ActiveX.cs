// Stand-ins for two ActiveX controls' wrappers (outside code that no registry serves; a web browser
// and a media player are host programs and are not rebuilt): AxSHDocVw.AxWebBrowser and
// AxWMPLib.AxWindowsMediaPlayer, with only the members 011_Pelnomex calls. Each is a plain control
// that shows the address or file it was given.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ActiveX
{
    /// <summary>
    /// Shows the address a stand-in was given (its Text), in the middle of the control.
    /// </summary>
    public class AddressView : Control, ISupportInitialize
    {
        public AddressView()
        {
            BackColor = SystemColors.Window;
            DoubleBuffered = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace AxSHDocVw
{
    public class DWebBrowserEvents2_NavigateComplete2Event
    {
        public object pDisp;
        public object uRL;
    }

    public delegate void DWebBrowserEvents2_NavigateComplete2EventHandler(object sender, DWebBrowserEvents2_NavigateComplete2Event e);

    /// <summary>
    /// A browser that shows the address it is sent to; it renders nothing, so it never completes a
    /// navigation.
    /// </summary>
    public class AxWebBrowser : ActiveX.AddressView
    {
#pragma warning disable 67
        public event DWebBrowserEvents2_NavigateComplete2EventHandler NavigateComplete2;
#pragma warning restore 67

        public void Navigate(string url, ref object flags, ref object targetFrameName, ref object postData, ref object headers)
        {
            Text = url;
            Invalidate();
        }
    }
}

namespace AxWMPLib
{
    /// <summary>
    /// A media player that shows the file or address it is to play.
    /// </summary>
    public class AxWindowsMediaPlayer : ActiveX.AddressView
    {
        public AxHost.State OcxState { get; set; }

        public string URL
        {
            get { return Text; }
            set { Text = value; Invalidate(); }
        }
    }
}
