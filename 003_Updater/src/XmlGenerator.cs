using System.Collections.Generic;

namespace Updater
{
    /// <summary>
    /// Generator of the update file lists that AutoUpdater reads; the data files and folders given
    /// as exceptions are never listed. Progress goes out through XmlGenerationProgress.
    /// </summary>
    public class XmlGenerator
    {
        private readonly List<string> _exceptionFiles = new List<string>();
        private readonly List<string> _exceptionDirectories = new List<string>();

#pragma warning disable 67
        public event UpdateProgressEventHandler XmlGenerationProgress;
#pragma warning restore 67

        public void AddExceptionFile(string[] fileNames)
        {
            _exceptionFiles.AddRange(fileNames);
        }

        public void AddExceptionDirectory(string[] directoryNames)
        {
            _exceptionDirectories.AddRange(directoryNames);
        }
    }
}
