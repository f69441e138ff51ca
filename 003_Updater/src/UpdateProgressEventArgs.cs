using System;

namespace Updater
{
    public delegate void UpdateProgressEventHandler(object sender, UpdateProgressEventArgs args);

    /// <summary>
    /// One step of an update: what is done, and the file's place among the files of the step.
    /// </summary>
    public class UpdateProgressEventArgs : EventArgs
    {
        public string message;
        public int fileIndex;
        public int fileCount;
    }
}
