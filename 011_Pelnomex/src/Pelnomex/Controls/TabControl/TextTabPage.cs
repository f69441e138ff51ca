/*
 * Shows one file read-only in a rich text box inside a tab page. BeginTabLayOut creates and wires
 * the box and EndTabLayOut adds it to the page, so both must run before AddItem loads a file into
 * it. AddItem takes the path from the object's text, keeps it for the double-click handler, and
 * picks RTF, plain-text or encoded loading by extension and by GetEncoding's BOM check.
 */
using System;
using System.Text;
using ComponentFactory.Krypton.Toolkit;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Diagnostics;

namespace Pelnomex.Controls.TabControl
{
    public class TextTabPage : BaseTabPage
    {
        /// <summary>
        /// Null until BeginTabLayOut runs, and only shown once EndTabLayOut has added it.
        /// </summary>
        private KryptonRichTextBox rtfBox;
        private object m_tag;
        /// <summary>
        /// Written by AddItem and read by the double-click handler.
        /// </summary>
        private string _filepath = "";

        public override TabType TypeOfTab
        {
            get
            {
                return TabType.TextTabPage;
            }
        }

        public override object TabTag
        {
            get
            {
                return m_tag;
            }

            set
            {
                m_tag = value;
            }
        }

        public override bool CanRemove
        {
            get
            {
                return true;
            }
        }

        public TextTabPage(Size size)
            : base(size)
        {
        }

        public override void BeginTabLayOut()
        {
            rtfBox = new KryptonRichTextBox();
            rtfBox.Name = "kryptonRichTextBox1";
            rtfBox.ScrollBars = RichTextBoxScrollBars.Both;
            rtfBox.Dock = DockStyle.Fill;
            rtfBox.TabIndex = 0;
            rtfBox.Text = "";
            // Every key press is swallowed, so the text cannot be edited.
            rtfBox.KeyDown += new KeyEventHandler(rtfBox_KeyDown);
            rtfBox.DoubleClick+=new EventHandler(rtfBox_DoubleClick);
        }

        /// <summary>
        /// Opens the loaded file with the desktop's program for it (xdg-open). Before AddItem has
        /// run there is no path to open.
        /// </summary>
        void rtfBox_DoubleClick(object sender, EventArgs e)
        {
            using (Process prc=new Process())
            {
                prc.StartInfo.FileName="xdg-open";
                // The quotes keep a path with spaces as one argument.
                prc.StartInfo.Arguments="\"" + _filepath + "\"";
                // xdg-open is started directly as an executable found on the path, not through a
                // shell.
                prc.StartInfo.UseShellExecute=false;
                prc.Start();
            }
        }

        void rtfBox_KeyDown(object sender, KeyEventArgs e)
        {
            //Prevent keys in the textbox.
            e.SuppressKeyPress = true;
            e.Handled = true;
        }

        public override void EndTabLayOut()
        {
            this.Controls.Add(rtfBox);
        }

        public override void AddItem(object obj, bool flag)
        {
            // The object's text is used as the file path, so a string or anything whose ToString
            // gives a path works.
            _filepath = obj.ToString();
            try
            {
                // RTF is chosen by extension only, ignoring case. Other files go by BOM: none
                // gives PlainText, and a recognised BOM names the encoding the text is read with.
                if (Path.GetExtension(obj.ToString()).ToLower() == ".rtf")
                {
                    rtfBox.LoadFile(obj.ToString(),RichTextBoxStreamType.RichText);
                }
                else if (GetEncoding(obj.ToString())==Encoding.ASCII)
                {
                    // A file with no recognised BOM goes here and is loaded as plain text.
                    rtfBox.LoadFile(obj.ToString(), RichTextBoxStreamType.PlainText);
                }
                else
                {
                    // For example, a file starting EF BB BF is read as UTF-8. GetEncoding opens
                    // the file again here.
                    rtfBox.Text = File.ReadAllText(obj.ToString(), GetEncoding(obj.ToString()));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override void MoveItem(object obj)
        {
        }

        public override void RemoveItem(object obj)
        {
        }

        public override void ClearItem()
        {
        }

        public override void SetOption(params object[] args)
        {
            throw new NotImplementedException();
        }


        /// <summary>
        /// Reads up to the first four bytes and matches them against known byte order marks. Bytes
        /// a short file does not supply stay 0 in the buffer.
        /// </summary>
        public static Encoding GetEncoding(string filename)
        {

            // Read the BOM 
            var bom = new byte[4];
            using (var file = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                file.Read(bom, 0, 4);
            }

            // Analyze the BOM 
            if (bom[0] == 0x2b && bom[1] == 0x2f && bom[2] == 0x76) return Encoding.UTF7;
            if (bom[0] == 0xef && bom[1] == 0xbb && bom[2] == 0xbf) return Encoding.UTF8;
            // UTF-32LE's BOM starts with UTF-16LE's, so it is tested first.
            if (bom[0] == 0xff && bom[1] == 0xfe && bom[2] == 0 && bom[3] == 0) return Encoding.UTF32; //UTF-32LE
            // For example, FF FE 00 00 matched UTF-32 above, while FF FE 41 00 ends here as
            // UTF-16LE.
            if (bom[0] == 0xff && bom[1] == 0xfe) return Encoding.Unicode; //UTF-16LE 
            if (bom[0] == 0xfe && bom[1] == 0xff) return Encoding.BigEndianUnicode; //UTF-16BE 
            // The arguments select big-endian byte order and emitting a BOM.
            if (bom[0] == 0 && bom[1] == 0 && bom[2] == 0xfe && bom[3] == 0xff) return new UTF32Encoding(true, true); //UTF-32BE
            // ASCII stands for "no BOM found", and AddItem compares against it to choose
            // plain-text loading.
            return Encoding.ASCII;
        }

    }
}
