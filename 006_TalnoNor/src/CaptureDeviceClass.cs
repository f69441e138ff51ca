using System;
using System.Drawing;
using AForge.Video;
using AForge.Video.DirectShow;

namespace TalnoNor
{
    /// <summary>
    /// One capture device: each start opens it anew at the frame size and rate given, and every
    /// frame it delivers is handed on through FrameRecieved.
    /// </summary>
    public class CaptureDeviceClass
    {
        private FilterInfo device;
        private Size frameSize;

        public CaptureDeviceClass(FilterInfo dev, Size size, int frameRate)
        {
            device = dev;
            frameSize = size;
            FrameRate = frameRate;
        }

        public event FrameRecievedEventHandler FrameRecieved;

        public int FrameRate { get; set; }

        /// <summary>
        /// The device opened by the last StartDevice.
        /// </summary>
        public VideoCaptureDevice VideoSource { get; private set; }

        /// <summary>
        /// True while the device is among the connected video input devices.
        /// </summary>
        public bool DeviceExist
        {
            get
            {
                return device != null && new FilterInfoCollection(FilterCategory.VideoInputDevice).Exists(fi => fi.MonikerString == device.MonikerString);
            }
        }

        public bool IsRunning
        {
            get { return VideoSource != null && VideoSource.IsRunning; }
        }

        public bool StartDevice()
        {
            if (!DeviceExist)
                return false;
            StopDevice();
            VideoSource = new VideoCaptureDevice(device.MonikerString);
            VideoSource.DesiredFrameSize = frameSize;
            VideoSource.DesiredFrameRate = FrameRate;
            VideoSource.NewFrame += VideoSource_NewFrame;
            VideoSource.Start();
            return VideoSource.IsRunning;
        }

        public void StopDevice()
        {
            if (IsRunning)
            {
                VideoSource.SignalToStop();
                VideoSource.WaitForStop();
            }
        }

        public void DisplayPropertyPage(IntPtr parentWindow)
        {
            (VideoSource ?? new VideoCaptureDevice(device.MonikerString)).DisplayPropertyPage(parentWindow);
        }

        private void VideoSource_NewFrame(object sender, NewFrameEventArgs eventArgs)
        {
            if (FrameRecieved != null)
                FrameRecieved(eventArgs.Frame);
        }
    }
}
