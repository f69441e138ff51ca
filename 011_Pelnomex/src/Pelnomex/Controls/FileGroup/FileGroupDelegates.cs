/*
 * Declares the delegate signatures for file-group events: counts, flags, add, rename, select,
 * activate, duplicate, move, tab changes and compare requests. Some names also exist in other
 * namespaces with different parameters, so the using directive decides which type is bound.
 */
using System;
using Pelnomex.Data;

namespace Pelnomex.Controls.FileGroup
{
    public delegate void FileCountEventHandler(int FileCount);

    public delegate void InfoEventHandler(string TabName, int FileCount);

    public delegate void FileFlagEventHandler(bool FlagStatus);

    /// <summary>
    /// Takes one DocumentClass. Pelnomex.Controls.PatientGroup declares a FileAddedEventHandler
    /// that takes FileInfo, tab id, description and overwrite instead.
    /// </summary>
    public delegate void FileAddedEventHandler(DocumentClass e);

    public delegate void FileRenamedHandler(DocumentEventArgs e);

    public delegate void FileSelectedEventHandler(DocumentClass e);
    
    public delegate void FileActivatedEventHandler(DocumentClass e);

    public delegate void FileDuplicatedEventHandler(DocumentClass Source, DocumentClass Destination);

    public delegate void UpdateNavDelegate();
    
    public delegate void RefreshEventHandler();

    public delegate void DeleteFileClickHandler(EventArgs e);
    
    public delegate void AddFileClickEventHandler(EventArgs e);

    public delegate void FileMovedHandler(DocumentClass Source,DocumentClass Destination);

    public delegate void FileMovedStartedhandler();

    public delegate void FileMovedCompletehandler();
    
    public delegate void FileLockClickHandler(EventArgs e);

    public delegate void TabAddedHandler();
    
    public delegate void TabRemovedHandler();
    
    public delegate void TabRenamedHandler();

    /// <summary>
    /// Takes a sender plus args, unlike the one-argument MouseMovedEventHandler in
    /// Pelnomex.Controls.TabControl.
    /// </summary>
    public delegate void MouseMovedEventHandler(object sender, TabControl.ListViewEventArgs e);

    public delegate void FileOpenClickHandler(EventArgs e);

    public delegate void CompareFileEventHandler(string FileName, System.Drawing.Bitmap img, int Quadrant);

}
