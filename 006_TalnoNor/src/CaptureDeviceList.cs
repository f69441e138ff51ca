using System.Collections.Generic;
using AForge.Video.DirectShow;

namespace TalnoNor
{
    /// <summary>
    /// The video input devices connected when the list is made.
    /// </summary>
    public class CaptureDeviceList
    {
        public List<FilterInfo> Camlist { get; private set; }

        public CaptureDeviceList()
        {
            Camlist = new List<FilterInfo>();
            foreach (FilterInfo fi in new FilterInfoCollection(FilterCategory.VideoInputDevice))
                Camlist.Add(fi);
        }
    }
}
