/*
 * A signature pad: the user inks on sigCanvas, and each mouse release renders the control to a 96
 * DPI BMP, base64-encodes it and raises SendSignature with that text. SetSignatureImage shows a
 * saved signature in _initImage on the canvas, and the first press that finds it there removes it
 * before drawing. Background and Foreground are re-declared so they also set the canvas background
 * and pen colour. DrawDot adds a dot at every press.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace WPFControls
{
    /// <summary>
    /// Carries the signature raised by OnSendSignature, a base64 string of a BMP image from
    /// GetSignatureBase64String.
    /// </summary>
    public class SendSignatureEventArgs : EventArgs
    {
        public String Signature { get; set; }

        public SendSignatureEventArgs()
        { }
    }

    public delegate void SendSignatureEventHandler(Object sender, SendSignatureEventArgs e);

    public partial class SigPad : UserControl
    {
        /// <summary>
        /// Set by the first mouse press that finds _initImage on the canvas; while it stays true,
        /// presses leave any image set later by SetSignatureImage in place.
        /// </summary>
        private bool _initImageDeleted;

        public event SendSignatureEventHandler SendSignature;

        /// <summary>
        /// Maps the image's Stretch to an int and back: 0 None, 1 Fill, 3 UniformToFill, 4 Uniform;
        /// 2 is set as None, so it reads back as 0.
        /// </summary>
        public int SignatureSizeMode
        {
            get
            {
                if (_initImage != null)
                {
                    switch (_initImage.Stretch)
                    {
                        case Stretch.Fill:
                            return 1;
                        case Stretch.None:
                            return 0;
                        case Stretch.Uniform:
                            return 4;
                        case Stretch.UniformToFill:
                            return 3;
                    }
                }
                // Reached only when _initImage is null, since the switch covers all four Stretch
                // values.
                return 0;
            }
            set
            {
                if (_initImage != null)
                {
                    // Values outside 0 to 4, such as 5 or -1, match no case and leave Stretch
                    // unchanged.
                    switch (value)
                    {
                        case 0:
                            _initImage.Stretch = Stretch.None;
                            break;
                        case 1:
                            _initImage.Stretch = Stretch.Fill;
                            break;
                        case 4:
                            _initImage.Stretch = Stretch.Uniform;
                            break;
                        case 2:
                            _initImage.Stretch = Stretch.None;
                            break;
                        case 3:
                            _initImage.Stretch = Stretch.UniformToFill;
                            break;
                    }
                }
                else
                {
                    _initImage.Stretch = Stretch.None;
                }
            }
        }

        public bool Editable
        {
            get
            {
                return (sigCanvas.EditingMode != InkCanvasEditingMode.None);
            }
            set
            {
                // Any true value gives InkAndGesture; any mode other than None reads back as true.
                if (value == false)
                {
                    sigCanvas.EditingMode = InkCanvasEditingMode.None;
                }
                else
                {
                    sigCanvas.EditingMode = InkCanvasEditingMode.InkAndGesture;
                }
            }
        }

        /// <summary>
        /// Declared with new, so code holding the control as a UserControl or Control reaches
        /// base.Background and the canvas background is not updated.
        /// </summary>
        public new Brush Background
        {
            get
            {
                return base.Background;
            }
            set
            {
                base.Background = value;
                sigCanvas.Background = value;
            }
        }
        /// <summary>
        /// Also hidden with new. The value must be a SolidColorBrush: another brush makes the cast
        /// throw after base.Foreground is already set, leaving the pen colour unchanged.
        /// </summary>
        public new Brush Foreground
        {
            get
            {
                return base.Foreground;
            }
            set
            {
                base.Foreground = value;
                sigCanvas.DefaultDrawingAttributes.Color = ((SolidColorBrush)value).Color;
            }
        }
        public SigPad()
        {
            InitializeComponent();
            this._initImageDeleted = false;
        }

        /// <summary>
        /// Removes the ink strokes, the dots added by DrawDot and the loaded image.
        /// </summary>
        public void Clear()
        {
            sigCanvas.Strokes.Clear();
            sigCanvas.Children.Clear();
        }


        public String GetSignatureBase64String()
        {
            // Sized from the whole control's RenderSize, truncated to whole pixels (200.7 becomes
            // 200), at 96 DPI so one pixel matches one unit.
            RenderTargetBitmap target = new RenderTargetBitmap((int)(this.RenderSize.Width), (int)(this.RenderSize.Height),
                                    96, 96, System.Windows.Media.PixelFormats.Default);

            target.Render(sigCanvas);

            var encoder = new BmpBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(target));

            byte[] bitmapBytes;

            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                bitmapBytes = stream.ToArray();
            }
            // Base64 gives 4 characters for every 3 bytes, so a 3,000-byte bitmap becomes 4,000
            // characters.
            return Convert.ToBase64String(bitmapBytes);
        }

        public void SetSignatureImage(String imageBase64)
        {
            // Removes dots and any earlier image, but leaves ink strokes, which live in Strokes
            // rather than Children.
            sigCanvas.Children.RemoveRange(0, sigCanvas.Children.Count);

            BitmapImage img = new BitmapImage();
            // FromBase64String throws FormatException on text that is not valid base64, after the
            // children above are already removed.
            using (var stream = new MemoryStream(Convert.FromBase64String(imageBase64)))
            {
                img.BeginInit();
                img.StreamSource = stream;
                img.CacheOption = BitmapCacheOption.Default;
                img.EndInit();

                // The element is sized in pixels, the size ConvertBitmapTo96DPI gives the source,
                // so a 300 DPI, 600 px wide image shows whole as 600 units.
                this._initImage.Height = img.PixelHeight;
                this._initImage.Width = img.PixelWidth;

                // The pixel copy runs inside the using block, before the stream is disposed, and
                // the new source is built from its own pixel array.
                this._initImage.Source = ConvertBitmapTo96DPI(img);

                this._initImage.Stretch = Stretch.None;
                this._initImage.StretchDirection = StretchDirection.Both;
            }
            // Adding works only because the RemoveRange above took _initImage out; adding it while
            // it is still a child would throw.
            sigCanvas.Children.Add(this._initImage);
        }

        /// <summary>
        /// Rebuilds the bitmap with the same pixel size and format but 96 DPI, so WPF lays it out
        /// at one unit per pixel; a 300 px image stored at 150 DPI would otherwise measure 300 × 96
        /// / 150 = 192 units.
        /// </summary>
        public static BitmapSource ConvertBitmapTo96DPI(BitmapImage bitmapImage)
        {
            double dpi = 96;
            int width = bitmapImage.PixelWidth;
            int height = bitmapImage.PixelHeight;
            int stride = width * bitmapImage.Format.BitsPerPixel;
            byte[] pixelData = new byte[stride * height];
            bitmapImage.CopyPixels(pixelData, stride, 0);
            return BitmapSource.Create(width, height, dpi, dpi, bitmapImage.Format, null, pixelData, stride);
        }

        private void sigCanvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The flag limits removal to one press; Contains also covers the case where no image
            // was ever set.
            if (!this._initImageDeleted && sigCanvas.Children.Contains(this._initImage))
            {
                sigCanvas.Children.Remove(_initImage);
                this._initImageDeleted = true;
            }
            // Every press draws a dot, so a click with no movement still adds a mark to the
            // rendered signature.
            DrawDot(e.GetPosition(sigCanvas));
        }

        public void OnSendSignature(object sender, EventArgs e)
        {
            // The bitmap is rendered and encoded only when a handler is attached.
            if (SendSignature != null)
            {
                SendSignatureEventArgs args = new SendSignatureEventArgs() { Signature = GetSignatureBase64String() };
                SendSignature(this, args);
            }
        }

        private void sigCanvas_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Each release sends the whole canvas, not just the last stroke, so a subscriber
            // receives the full signature every time.
            OnSendSignature(sender, e);
        }

        /// <summary>
        /// The dot is a child element, not a stroke, so Clear removes it with the children. It is
        /// centred on the cursor and takes the current pen size and colour.
        /// </summary>
        private void DrawDot(Point cursorLocation)
        {
            Ellipse dot = new Ellipse();
            dot.Height = sigCanvas.DefaultDrawingAttributes.Height;
            dot.Width = sigCanvas.DefaultDrawingAttributes.Width;
            // With a pen 3 units wide at (10, 10), the dot's left and top are both 8.5.
            InkCanvas.SetLeft(dot, cursorLocation.X - dot.Width / 2);
            InkCanvas.SetTop(dot, cursorLocation.Y - dot.Height / 2);
            var aBrush = new SolidColorBrush(sigCanvas.DefaultDrawingAttributes.Color);
            dot.Stroke = aBrush;
            dot.StrokeThickness = 1;
            dot.Fill = aBrush;
            sigCanvas.Children.Add(dot);
        }
    }
}
