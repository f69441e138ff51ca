/*
 * Holds the shell image-list size, icon-state and image-list draw constants for Win32 ImageList
 * and shell file info calls. ShellLib declares the same members with the same values.
 */
using System;



namespace Pelnomex.Controls.ImageUtils
{
    #region ShellFileInfo API Type Constants

    [Flags()]
    public enum ShellIconStateConstants {
	    ShellIconStateNormal = 0,
	    ShellIconStateLinkOverlay = 0x8000,
	    ShellIconStateSelected = 0x10000,
	    ShellIconStateOpen = 0x2,
	    ShellIconAddOverlays = 0x20
    }

    public enum SysImageListSize {
	    LargeIcons = 0x0,
	    SmallIcons = 0x1,
	    ExtraLargeIcons = 0x2
    }

    /// <summary>
    /// Bits combine with OR, so IldTransparent | IldPreservealpha gives 0x1001.
    /// </summary>
    [Flags()]
    public enum ImageListDrawItemConstants {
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

    [Flags()]
    public enum ImageListDrawStateConstants {
	    IlsNormal = 0x0,
	    IlsGlow = 0x1,
	    IlsShadow = 0x2,
	    IlsSaturate = 0x4,
	    IlsAlpha = 0x8
    }

    #endregion
}
