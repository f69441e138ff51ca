/*
 * Shell image-list size and icon and draw flag enums, with the same names and values as
 * Pelnomex.Controls.ImageUtils, which writes them in hex.
 */
using System;

namespace ShellLib
{
    #region ShellImageList API Type Constants

    public enum SysImageListSize
    {
        LargeIcons = 0x0,
        SmallIcons = 0x1,
        ExtraLargeIcons = 0x2
    }

    [Flags]
    public enum ShellIconStateConstants
    {
        ShellIconStateNormal = 0,
        /// <summary>
        /// 32768 is 0x8000 and 65536 is 0x10000. The icon flags are bits, so ShellIconStateOpen |
        /// ShellIconAddOverlays is 34.
        /// </summary>
        ShellIconStateLinkOverlay = 32768,
        ShellIconStateSelected = 65536,
        ShellIconStateOpen = 2,
        ShellIconAddOverlays = 32
    }

    [Flags]
    public enum ImageListDrawStateConstants
    {
        IlsNormal = 0x0,
        IlsGlow = 0x1,
        IlsShadow = 0x2,
        IlsSaturate = 0x4,
        IlsAlpha = 0x8
    }

    [Flags]
    public enum ImageListDrawItemConstants
    {
        IldNormal = 0x0,
        IldTransparent = 0x1,
        IldBlenD25 = 0x2,
        IldSelected = 0x4,
        IldMask = 0x10,
        IldImage = 0x20,
        IldRop = 0x40,
        IldPreservealpha = 0x1000,
        IldScale = 0x2000,
        IldDpiscale = 0x4000
    }



    #endregion
}
