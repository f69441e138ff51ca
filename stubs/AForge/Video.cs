// Stand-in for AForge.NET's video capture (outside code that no registry serves; a camera is a
// device), with only the members 006_TalnoNor calls. FilterInfoCollection lists generated test
// cameras: one, or as many as the environment variable AFORGE_CAMERAS gives (0 for none). A
// VideoCaptureDevice draws its frames from a counter and the time, at DesiredFrameSize and
// DesiredFrameRate, on the UI thread; VideoSourcePlayer paints the last frame it was given.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AForge.Video;
using AForge.Video.DirectShow;

namespace AForge
{
    /// <summary>
    /// Draws the test cameras' frames.
    /// </summary>
    static class TestPattern
    {
        public static Bitmap Draw(string camera, Size size, int counter)
        {
            Bitmap frame = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(frame))
            using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(8, size.Height / 16)))
            {
                g.Clear(Color.FromArgb(counter * 5 % 256, 96, 255 - counter * 5 % 256));
                int x = counter * 8 % Math.Max(1, size.Width);
                g.FillRectangle(Brushes.White, x, 0, Math.Max(4, size.Width / 40), size.Height);
                g.DrawString(camera + "\n" + DateTime.Now.ToString("HH:mm:ss.fff") + "\nframe " + counter, font, Brushes.White, 10, 10);
            }
            return frame;
        }
    }
}

namespace AForge.Video
{
    public class NewFrameEventArgs : EventArgs
    {
        public NewFrameEventArgs(Bitmap frame)
        {
            Frame = frame;
        }

        public Bitmap Frame { get; private set; }
    }

    public delegate void NewFrameEventHandler(object sender, NewFrameEventArgs eventArgs);

    public interface IVideoSource
    {
        event NewFrameEventHandler NewFrame;
        bool IsRunning { get; }
        void Start();
        void SignalToStop();
        void WaitForStop();
        void Stop();
    }
}

namespace AForge.Video.DirectShow
{
    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11D0-BD3B-00A0C911CE86");
    }

    public class FilterInfo
    {
        public FilterInfo(string name, string monikerString)
        {
            Name = name;
            MonikerString = monikerString;
        }

        public string Name { get; private set; }
        public string MonikerString { get; private set; }
    }

    /// <summary>
    /// The devices of a category: here only video input, the generated test cameras.
    /// </summary>
    public class FilterInfoCollection : List<FilterInfo>
    {
        public FilterInfoCollection(Guid category)
        {
            int count;
            if (category != FilterCategory.VideoInputDevice)
                return;
            if (!int.TryParse(Environment.GetEnvironmentVariable("AFORGE_CAMERAS"), out count))
                count = 1;
            for (int i = 1; i <= count; i++)
                Add(new FilterInfo("Test Camera " + i, "@device:test\\camera" + i));
        }
    }

    public class VideoCaptureDevice : IVideoSource
    {
        readonly string moniker;
        readonly Timer timer = new Timer();
        int counter;

        public VideoCaptureDevice(string deviceMoniker)
        {
            moniker = deviceMoniker;
            DesiredFrameSize = new Size(640, 480);
            DesiredFrameRate = 15;
            timer.Tick += (sender, e) =>
            {
                using (Bitmap frame = TestPattern.Draw(Name, DesiredFrameSize, ++counter))
                {
                    if (NewFrame != null)
                        NewFrame(this, new NewFrameEventArgs(frame));
                }
            };
        }

        string Name
        {
            get
            {
                FilterInfo device = new FilterInfoCollection(FilterCategory.VideoInputDevice).Find(d => d.MonikerString == moniker);
                return device == null ? moniker : device.Name;
            }
        }

        public event NewFrameEventHandler NewFrame;
        public Size DesiredFrameSize { get; set; }
        public int DesiredFrameRate { get; set; }

        public bool IsRunning
        {
            get { return timer.Enabled; }
        }

        public void Start()
        {
            if (timer.Enabled)
                return;
            timer.Interval = Math.Max(1, 1000 / Math.Max(1, DesiredFrameRate));
            timer.Start();
        }

        public void SignalToStop()
        {
            timer.Stop();
        }

        public void WaitForStop()
        {
        }

        public void Stop()
        {
            timer.Stop();
        }

        /// <summary>
        /// The device's settings page: here the name, frame size and rate in a message box.
        /// </summary>
        public void DisplayPropertyPage(IntPtr parentWindow)
        {
            MessageBox.Show(Control.FromHandle(parentWindow), string.Format("{0}\n{1} x {2}, {3} fps", Name,
                DesiredFrameSize.Width, DesiredFrameSize.Height, DesiredFrameRate), Name);
        }
    }
}

namespace AForge.Controls
{
    /// <summary>
    /// Shows the frames of a video source, scaled to the control.
    /// </summary>
    public class VideoSourcePlayer : Control
    {
        IVideoSource source;
        Bitmap frame;

        public VideoSourcePlayer()
        {
            DoubleBuffered = true;
        }

        public IVideoSource VideoSource
        {
            get { return source; }
            set
            {
                if (source != null)
                    source.NewFrame -= OnNewFrame;
                source = value;
                if (source != null)
                    source.NewFrame += OnNewFrame;
            }
        }

        void OnNewFrame(object sender, NewFrameEventArgs e)
        {
            if (frame != null)
                frame.Dispose();
            frame = (Bitmap)e.Frame.Clone();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (frame != null)
                e.Graphics.DrawImage(frame, ClientRectangle);
        }
    }
}
