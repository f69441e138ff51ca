/*
 * Declares callback signatures for passing a captured frame bitmap and a running frame count.
 */
using System.Drawing;
using AForge;
using AForge.Video;
using AForge.Video.DirectShow;

namespace TalnoNor
{
    public delegate void FrameRecievedEventHandler(Bitmap Framebmp);
    public delegate void FramesRecievedCountHandler(int FrameCount);
}
