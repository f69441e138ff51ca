/*
 * Zoom commands and the zoom-percent callback signature.
 */
using System;

namespace Pelnomex.Controls.Imaging
{
    #region FileBrwoser

    /// <summary>
    /// Members start at 1, so default(PictureEvent), which is 0, matches none of them.
    /// </summary>
    public enum PictureEvent
    {
        ZoomIn = 1,
        ZoomOut = 2,
        FitToWindow = 3,
        ActualSize = 4,
        ShowWhole = 5,
        FitWidth = 6,
    }
    public delegate void SizeChangedEvent(Int32 percent);

    #endregion


}
