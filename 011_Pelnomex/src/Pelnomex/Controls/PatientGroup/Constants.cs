/*
 * Delegate signatures for patient-group file events, plus a gradient-direction enum.
 */
using System;
using System.IO;
using Pelnomex.Data;


namespace Pelnomex.Controls.PatientGroup
{
    #region EventHandler

    public delegate void FileAddedEventHandler(FileInfo File, int TabID, string Description, bool overwrite);
    public delegate void FileRemovededEventHandler(DocumentClass DC);
    public delegate void OnFileAddedCompleteHandler();

    /// <summary>
    /// Has the same parameters as FileAddedEventHandler but is a separate delegate type, so an
    /// instance of one cannot be assigned to the other.
    /// </summary>
    public delegate void SendEvent(FileInfo File, int TabID, string Description, bool overwrite);

    #endregion



    #region  PictureJug Constants


    public enum GradientMode
    {
        Vertical,
        VerticalCenter,
        Horizontal,
        HorizontalCenter,
        Diagonal
    }

    #endregion


}
