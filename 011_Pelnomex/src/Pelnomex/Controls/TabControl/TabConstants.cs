/*
 * Tab page kinds, plus event signatures for list-view mouse and key input, item renames and
 * zoom-percent changes.
 */
using System;
using System.Collections.Generic;


namespace Pelnomex.Controls.TabControl
{
    #region Tab Types
    /// <summary>
    /// List of type of all possible tabpages
    /// </summary>
    public enum TabType
    {
        /// <summary>
        /// Values are explicit, 0 through 9, so a stored number maps to the same kind even if the
        /// members are reordered.
        /// </summary>
        ImageTabPage = 0,
        DocumentTabPage = 1,
        PdfTabPage = 2,
        TextTabPage = 3,
        WindowsMediaPage = 4,
        StartTabPage = 5,
        ListTabPage = 6,
        ExternalTabPage = 7,
        TiffTabPage = 8,
        ThumbnailTabPage = 9
    }
    #endregion

    #region Event Hanlders

    
    /// <summary>
    /// One-argument form. Pelnomex.Controls.FileGroup has a delegate with the same name that also
    /// takes a sender.
    /// </summary>
    public delegate void MouseMovedEventHandler(ListViewEventArgs e);

    public delegate void MouseHoverEventHandler(ListViewEventArgs e);

    public delegate void KeyUpEventHandler(System.Windows.Forms.KeyEventArgs e);

    #endregion

    #region PdfPageControl

    public delegate void ItemRenameHandler(string origName, string newName);

    public delegate void OnPictureChangeEvent(Int32 percent);

    #endregion


   
}
