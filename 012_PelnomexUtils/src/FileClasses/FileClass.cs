/*
 * Classifies files by attribute, telling whether a path is hidden or system, and by extension,
 * telling which FileType kind it names. SysImageList calls GetFileType to choose an icon.
 */
using System;
using System.IO;

namespace Pelnomex.Utils.FileClasses
{
    public enum FileType
    {
        Unknown,
        Document,
        Image,
        Audio,
        Video
    }

    public static class FileClass
    {
        public static bool IsHidden(string path)
        {
            // File.GetAttributes throws when the path does not exist.
            return (File.GetAttributes(path) & FileAttributes.Hidden) == FileAttributes.Hidden;
        }

        public static bool IsSystem(string path)
        {
            return (File.GetAttributes(path) & FileAttributes.System) == FileAttributes.System;
        }

        /// <summary>
        /// The kind of file an extension (".pdf", with its dot) names.
        /// </summary>
        public static FileType GetFileType(string ext)
        {
            // Null reads as empty, and lower-casing lets ".PDF" match ".pdf"; an extension without
            // its dot, or one not listed, gives Unknown.
            switch ((ext ?? "").ToLowerInvariant())
            {
                case ".doc": case ".docx": case ".rtf": case ".txt": case ".pdf": case ".xls": case ".xlsx": case ".htm": case ".html":
                    return FileType.Document;
                case ".bmp": case ".jpg": case ".jpeg": case ".gif": case ".png": case ".tif": case ".tiff":
                    return FileType.Image;
                case ".wav": case ".mp3": case ".wma":
                    return FileType.Audio;
                case ".avi": case ".mpg": case ".mpeg": case ".wmv": case ".mp4":
                    return FileType.Video;
                default:
                    return FileType.Unknown;
            }
        }
    }
}
