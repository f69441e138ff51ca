/*
 * Describes one entry of an update file list: its type, its relative path, and an optional file
 * name, description and checksum; each constructor sets a longer prefix of these, and properties
 * left unset stay null.
 */
namespace Updater
{
    using System;
    public class PathInfo
    {
        public PathInfo(String type, String url)
        {
            this.Type = type;
            this.Url = url;
        }

        public PathInfo(String type, String url, String fileName)
        {
            this.Type = type;
            this.Url = url;
            this.FileName = fileName;
        }

        public PathInfo(String type, String url, String fileName, String description)
        {
            this.Type = type;
            this.Url = url;
            this.FileName = fileName;
            this.Description = description;
        }
        public PathInfo(String type, String url, String fileName, String description, String checksum)
        {
            this.Type = type;
            this.Url = url;
            this.FileName = fileName;
            this.Description = description;
            this.Checksum = checksum;
        }

        /// <summary>
        /// DownloadFiles treats "file" as a file and the Folder resource value as a folder, and
        /// skips any other value.
        /// </summary>
        public String Type { get; set; }
        /// <summary>
        /// Relative path used both as the remote source name and, combined with the destination
        /// folder, as the local target.
        /// </summary>
        public String Url { get; set; }
        public String FileName { get; set; }
        public String Description { get; set; }
        public String Checksum { get; set; }
    }
}
