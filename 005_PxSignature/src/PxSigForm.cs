/*
 * Captures a mouse-drawn signature on a panel and keeps each stroke segment as a text line "x1 y1
 * x2 y2". MouseDown sets the stroke's start point. Each left-button MouseMove calls the Paint
 * handler directly, and that handler draws one segment, records it in pVector and moves the start
 * point forward. LoadForm stores the caller's data before the form is shown, and the Shown handler
 * then redraws the stored signature and adds its segments to pVector. Save joins pVector into one
 * string and passes it to the GetSigEvent subscriber, and the Base64 methods render the same
 * segments into BMP images.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Drawing.Imaging;
using System.IO;


namespace PxSignature
{
	/// <summary>
	/// Summary description for PxSigForm.
	/// </summary>
	public class PxSigForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Invoked through OnGetSigInfo when Save is clicked. If it is left null, Save does nothing
        /// visible.
        /// </summary>
        public GetSigInfoEventHandler GetSigEvent;

        private System.Windows.Forms.Button button_Save;
        private System.Windows.Forms.TextBox textBox_Name;
        private System.Windows.Forms.Button button_Clear;
        private System.Windows.Forms.Panel SignaturePanel;
        private System.Windows.Forms.Label label_User;
        private System.Windows.Forms.Label label_Computer;
        private System.Windows.Forms.Label label_DateTime;

        /// <summary>
        /// Current mouse point, set on each left-button move.
        /// </summary>
        float PointX = 0;
		float PointY = 0;
		/// <summary>
		/// End of the previous segment, or the MouseDown point at the start of a stroke.
		/// </summary>
		float LastX = 0;
		float LastY = 0;
		/// <summary>
		/// Pen shared by live drawing, loading and SignatureImageToBase64String;
		/// GetSignatureBase64String copies its width.
		/// </summary>
		Pen _Pen = new Pen(Brushes.Black);
		/// <summary>
		/// One string per segment, in drawing order; StoreSigData, Segments and the Clear button
		/// all work on this list.
		/// </summary>
		ArrayList pVector = new ArrayList();
		/// <summary>
		/// Newline-separated segment text given to LoadForm and drawn once in the Shown handler.
		/// </summary>
		string _Signature = null;
        string _Name = null;
        string _ID = null;
        string _Computer = null;
        string _DateTime = null;
        string _OtherInfo = null;
        /// <summary>
        /// The Paint handler draws only while this is true; MouseMove raises it just around its
        /// direct call.
        /// </summary>
        public bool drawSign = false;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public PxSigForm()
		{			
			_Pen.Width = 4.0F;
			_Pen.LineJoin = LineJoin.Round;
            drawSign = false;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Must be called before the form is shown, because Signature is drawn only in the Shown
        /// handler.
        /// </summary>
        public void LoadForm(string Name, string Signature, string ID, string Computer, string DateTime, string OtherInfo)
        {
            _Name = Name;
            _Signature = Signature;
            _ID = ID;
            _Computer = Computer;
            _DateTime = DateTime;
            _OtherInfo = OtherInfo;


            textBox_Name.Text = _Name;
            label_User.Text = _ID;
            label_Computer.Text = _Computer;
            label_DateTime.Text = _DateTime;
        }

        public void SetCaption(string title)
        {
            Text = title;
        }

        private void SignaturePanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Paint events raised by the system arrive with drawSign false and stop here.
            if (!drawSign) return;
            using (Graphics g = SignaturePanel.CreateGraphics())
            {
                g.DrawLine(_Pen, PointX, PointY, LastX, LastY);
            }
            // Mouse coordinates are whole numbers, so a drag from (10,20) to (13,24) is stored as
            // "10 20 13 24"; load_signature depends on this integer form.
            pVector.Add(LastX + " " + LastY + " " + PointX + " " + PointY);
            // Chains the segments, so the next move draws on from this point and one stroke stays
            // continuous.
            LastX = PointX;
            LastY = PointY;            
        }
        
        private void SignaturePanel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Starting here keeps a new stroke from joining the end of the previous one.
            LastX = e.X;
            LastY = e.Y;
        }
        
        private void SignaturePanel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            // Moves without the left button held only pass over the panel and draw nothing.
            if (e.Button == MouseButtons.Left)
            {
                PointX = e.X;
                PointY = e.Y;
                drawSign = true;
                // The event args are null, which is harmless because the handler never reads them.
                SignaturePanel_Paint(this, null);
                drawSign = false;
            }
        }

        /// <summary>
        /// The recorded segments, each as its four coordinates x1 y1 x2 y2.
        /// </summary>
        private System.Collections.Generic.IEnumerable<float[]> Segments()
        {
            // Parsed lazily on each enumeration; RemoveEmptyEntries tolerates repeated spaces in
            // loaded lines.
            foreach (string segment in pVector)
            {
                yield return Array.ConvertAll(segment.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), float.Parse);
            }
        }

        //------------------------------------StoreSigData()------------------------------------
        // This member function is to store all the co-ordinates in a string data type and return
        // the ouput string     
        //---------------------------------------------------------------------------------------
        public string StoreSigData()
        {
            // Each segment ends with "\n", so two segments give "10 20 13 24\n13 24 15 30\n" and
            // an empty list gives "".
            string strSigCordinates = "";
            for (int i = 0; i < pVector.Count; i++)
            {
                strSigCordinates = strSigCordinates + pVector[i].ToString() + "\n";
            }
            return strSigCordinates;
        }

        private void button_Clear_Click(object sender, System.EventArgs e)
        {
            // clear the control  
            if (MessageBox.Show("Are You sure you want to clear the Signature?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Both the screen surface and the records are wiped, so Save and the image exports
                // afterwards contain only new strokes.
                using (Graphics g = SignaturePanel.CreateGraphics())
                {
                    g.Clear(Color.White);
                }
                pVector.Clear();
            }
        }


        //Reference:  http://stackoverflow.com/questions/1143723/encoding-pictureboxs-content-to-base64?lq=1
        public string GetSignatureBase64String()
        {
            //Target RenderTargetBitmap
            System.Windows.Media.Imaging.RenderTargetBitmap bmp = new System.Windows.Media.Imaging.RenderTargetBitmap(
                SignaturePanel.Width,
                SignaturePanel.Height,
                96d,
                96d,
                System.Windows.Media.PixelFormats.Default);

            // The strokes live only on the panel's screen surface, so the recorded segments are drawn
            // anew, black on white, into the bitmap.
            System.Windows.Media.DrawingVisual visual = new System.Windows.Media.DrawingVisual();
            // At 96 DPI one drawing unit equals one pixel, so panel coordinates map directly onto
            // the bitmap.
            using (System.Windows.Media.DrawingContext dc = visual.RenderOpen())
            {
                System.Windows.Media.Pen pen = new System.Windows.Media.Pen(System.Windows.Media.Brushes.Black, _Pen.Width) { LineJoin = System.Windows.Media.PenLineJoin.Round };
                // Fills the whole panel area first, so areas without strokes come out white.
                dc.DrawRectangle(System.Windows.Media.Brushes.White, null, new System.Windows.Rect(0, 0, SignaturePanel.Width, SignaturePanel.Height));
                foreach (float[] s in Segments())
                {
                    dc.DrawLine(pen, new System.Windows.Point(s[0], s[1]), new System.Windows.Point(s[2], s[3]));
                }
            }
            // Renders the visual after its DrawingContext is closed, when the drawing content is
            // complete.
            bmp.Render(visual);

            //Target BmpBitmapEncoder
            System.Windows.Media.Imaging.BmpBitmapEncoder enc = new System.Windows.Media.Imaging.BmpBitmapEncoder();

            //Adding Renderd Bitmap Frame to Encoder
            enc.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(bmp));

            byte[] bit;

            //Using for Convert Bitmap to Byte Array
            using (MemoryStream stream = new MemoryStream())
            {
                //Save Encoding Data in Stream
                enc.Save(stream);

                //Convert to Byte Array            
                bit = stream.ToArray();
            }//using

            // Base64 text of a complete BMP file, headers included.
            return Convert.ToBase64String(bit);
        }

        public void Base64StringToSignatureImage(string imageBase64)
        {
            // Throws if the text is not valid Base64 or does not decode to an image.
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(imageBase64)))
            {
                System.Drawing.Image image = System.Drawing.Image.FromStream(ms);
                using (Graphics g = SignaturePanel.CreateGraphics())
                {
                    // Draws only onto the panel's screen surface; nothing is added to pVector, so
                    // Save and the exports leave this image out.
                    g.DrawImage(image, SignaturePanel.Location.X, SignaturePanel.Location.Y);
                }

            }
        }//Base64StringToSignatureImage


        public string SignatureImageToBase64String()
        {
            // Same size as the panel, so the segment coordinates need no scaling.
            Bitmap b = new Bitmap(SignaturePanel.Width, SignaturePanel.Height);
            // Renders the panel, then the recorded segments, which live only on its screen
            // surface.
            SignaturePanel.DrawToBitmap(b, new Rectangle(0, 0, b.Width, b.Height));
            using (Graphics g = Graphics.FromImage(b))
            {
                foreach (float[] s in Segments())
                {
                    // Uses the live pen, so exported strokes match the on-screen width and joins.
                    g.DrawLine(_Pen, s[0], s[1], s[2], s[3]);
                }
            }

            using (MemoryStream stream = new MemoryStream())
            {
                b.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);

                return Convert.ToBase64String(stream.ToArray());

            }//using
        }//SignatureImageToBase64String


        /// <summary>
        /// Accepts "\r\n", "\r" or "\n" line ends and skips blank lines. Each line needs four
        /// space-separated integers, or int.Parse throws. Segments drawn here are added to pVector,
        /// so Save returns the loaded signature with the newly drawn strokes after it.
        /// </summary>
        private void load_signature(string signature)
        {
            string[] tokens;
            string[] splitter = new string[] { "\r\n", "\r", "\n" };        //v3.0.16.start
            tokens = signature.Split(splitter, StringSplitOptions.None);    //v3.0.16.end
            // Raised for the duration of the load and lowered at the end, in the same way
            // MouseMove does it around a drawn segment.
            drawSign = true;
            foreach (string rawstr in tokens)
            {
                if (rawstr.Trim().Length > 0)
                {
                    string[] coordinates = rawstr.Split(' ');
                    using (Graphics g = SignaturePanel.CreateGraphics())
                    {
                        g.DrawLine(_Pen, int.Parse(coordinates[0]), int.Parse(coordinates[1]), int.Parse(coordinates[2]), int.Parse(coordinates[3]));
                    }
                    // Stores the line as given, so StoreSigData outputs loaded segments exactly as
                    // they came in.
                    pVector.Add(rawstr);
                }
            }//foreach
            drawSign = false;
        }//load_signature(string..)


        /// <summary>
        /// Shifts every point by the base offset, so with base (5,5) the line "10 20 13 24" draws
        /// from (15,25) to (18,29). Unlike the string overload, it records nothing in pVector.
        /// </summary>
        private void load_signature(int baseX, int baseY, string signatureFile)
        {
            System.IO.StreamReader oStreamReader = new System.IO.StreamReader(signatureFile);
            string rawstr = null;
            while ((rawstr = oStreamReader.ReadLine()) != null)
            {
                if (rawstr.Trim().Length > 0)
                {
                    string[] coordinates = rawstr.Split(' ');
                    using (Graphics g = SignaturePanel.CreateGraphics())
                    {
                        g.DrawLine(_Pen, baseX + int.Parse(coordinates[0]), baseY + int.Parse(coordinates[1]), baseX + int.Parse(coordinates[2]),
                            baseY + int.Parse(coordinates[3]));
                    }
                }
            }//while
            oStreamReader.Close();

        }//load_signature(..)

        /// <summary>
        /// Copies the pixel data into a new source tagged 96 DPI; pixel width, height and format
        /// stay the same.
        /// </summary>
        public static System.Windows.Media.Imaging.BitmapSource ConvertBitmapTo96DPI(System.Windows.Media.Imaging.BitmapImage bitmapImage)
        {
            double DPI = 96; // this is the magic number

            // Get bitmap data:
            int width = bitmapImage.PixelWidth;
            int height = bitmapImage.PixelHeight;
            // The same stride is given to CopyPixels and to Create, so reading and writing use the
            // same row layout.
            int stride = width * bitmapImage.Format.BitsPerPixel;
            byte[] pixelData = new byte[stride * height];
            
            bitmapImage.CopyPixels(pixelData, stride, 0);

            //Create a BitmapSource
            return System.Windows.Media.Imaging.BitmapSource.Create(width,
                height, DPI, DPI, bitmapImage.Format, null,
                pixelData, stride);
        }//ConvertBitmapTo96DPI


        /// <summary>
        /// Sends the ID from LoadForm with the name currently in the text box, which the user may
        /// have edited; the form stays open.
        /// </summary>
        private void button_Save_Click(object sender, EventArgs e)
        {
            string signature = StoreSigData();

            SigInfoEventArgs sigEvent = new SigInfoEventArgs();
            sigEvent.ID = _ID;
            sigEvent.Name = textBox_Name.Text;
            sigEvent.Signature = signature;
            OnGetSigInfo(this, sigEvent);
        }

        /// <summary>
        /// Returns true only when a handler is attached. button_Save_Click ignores the result.
        /// </summary>
        protected bool OnGetSigInfo(object sender, SigInfoEventArgs e)
        {
            bool result = false;
            if (GetSigEvent != null)
            {
                GetSigEvent(sender, e);
                result = true;
            }
            return result;
        }//OnGetSigInfo

        private void PxSigForm_Load(object sender, EventArgs e)
        {
        }

        private void PxSigForm_Shown(object sender, EventArgs e)
        {
            // Drawn on Shown rather than Load, and after the pending paint messages are handled,
            // because lines drawn with CreateGraphics before the panel's first paint are lost on it.
            Application.DoEvents();
            // A null or empty stored signature leaves the panel blank.
            if (!string.IsNullOrEmpty(_Signature)) load_signature(_Signature);
            SignaturePanel.Focus();    //to grab focus
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases designer components only on an explicit Dispose, not during finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.button_Save = new System.Windows.Forms.Button();
            this.textBox_Name = new System.Windows.Forms.TextBox();
            this.button_Clear = new System.Windows.Forms.Button();
            this.SignaturePanel = new System.Windows.Forms.Panel();
            this.label_User = new System.Windows.Forms.Label();
            this.label_Computer = new System.Windows.Forms.Label();
            this.label_DateTime = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button_Save
            // 
            this.button_Save.Location = new System.Drawing.Point(345, 218);
            this.button_Save.Name = "button_Save";
            this.button_Save.Size = new System.Drawing.Size(103, 23);
            this.button_Save.TabIndex = 1;
            this.button_Save.Text = "Save";
            this.button_Save.UseVisualStyleBackColor = true;
            this.button_Save.Click += new System.EventHandler(this.button_Save_Click);
            // 
            // textBox_Name
            // 
            this.textBox_Name.Location = new System.Drawing.Point(11, 183);
            this.textBox_Name.Name = "textBox_Name";
            this.textBox_Name.Size = new System.Drawing.Size(351, 20);
            this.textBox_Name.TabIndex = 2;
            // 
            // button_Clear
            // 
            this.button_Clear.Location = new System.Drawing.Point(373, 181);
            this.button_Clear.Name = "button_Clear";
            this.button_Clear.Size = new System.Drawing.Size(75, 23);
            this.button_Clear.TabIndex = 3;
            this.button_Clear.Text = "Clear";
            this.button_Clear.UseVisualStyleBackColor = true;
            this.button_Clear.Click += new System.EventHandler(this.button_Clear_Click);
            // 
            // SignaturePanel
            // 
            this.SignaturePanel.BackColor = System.Drawing.Color.White;
            this.SignaturePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SignaturePanel.Location = new System.Drawing.Point(11, 13);
            this.SignaturePanel.Name = "SignaturePanel";
            this.SignaturePanel.Size = new System.Drawing.Size(440, 161);
            this.SignaturePanel.TabIndex = 4;
            this.SignaturePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.SignaturePanel_Paint);
            this.SignaturePanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SignaturePanel_MouseDown);
            this.SignaturePanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SignaturePanel_MouseMove);
            // 
            // label_User
            // 
            this.label_User.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_User.Location = new System.Drawing.Point(12, 217);
            this.label_User.Name = "label_User";
            this.label_User.Size = new System.Drawing.Size(58, 20);
            this.label_User.TabIndex = 5;
            this.label_User.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_Computer
            // 
            this.label_Computer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_Computer.Location = new System.Drawing.Point(89, 217);
            this.label_Computer.Name = "label_Computer";
            this.label_Computer.Size = new System.Drawing.Size(173, 20);
            this.label_Computer.TabIndex = 6;
            this.label_Computer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_DateTime
            // 
            this.label_DateTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_DateTime.Location = new System.Drawing.Point(12, 256);
            this.label_DateTime.Name = "label_DateTime";
            this.label_DateTime.Size = new System.Drawing.Size(249, 20);
            this.label_DateTime.TabIndex = 7;
            this.label_DateTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PxSigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(463, 285);
            this.Controls.Add(this.label_DateTime);
            this.Controls.Add(this.label_Computer);
            this.Controls.Add(this.label_User);
            this.Controls.Add(this.SignaturePanel);
            this.Controls.Add(this.button_Clear);
            this.Controls.Add(this.textBox_Name);
            this.Controls.Add(this.button_Save);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "PxSigForm";
            this.Text = "Signature";
            this.Load += new System.EventHandler(this.PxSigForm_Load);
            this.Shown += new System.EventHandler(this.PxSigForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
	}
}
