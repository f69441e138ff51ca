using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Pelnomex.Controls.Properties;
using Pelnomex.Utils.FileClasses;

namespace ShellLib
{
    /// <summary>
    /// The icons of files, one per file extension, in a managed image list: the icon of the kind of
    /// file the extension names.
    /// </summary>
    public class SysImageList
    {
        readonly Dictionary<string, int> indexes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        public SysImageList(SysImageListSize size)
        {
            ImageListSize = size;
            int side = size == SysImageListSize.SmallIcons ? 16 : size == SysImageListSize.LargeIcons ? 32 : 48;
            ImageList = new ImageList { ImageSize = new Size(side, side), ColorDepth = ColorDepth.Depth32Bit };
        }

        public SysImageListSize ImageListSize { get; private set; }
        public ImageList ImageList { get; private set; }

        public IntPtr Handle
        {
            get { return ImageList.Handle; }
        }

        /// <summary>
        /// The index of the icon of the file's extension; the file need not exist.
        /// </summary>
        public int IconIndex(string path, bool forceLoadFromDisk)
        {
            string extension = Path.GetExtension(path);
            int index;
            if (!indexes.TryGetValue(extension, out index))
            {
                FileType type = FileClass.GetFileType(extension);
                ImageList.Images.Add(type == FileType.Audio || type == FileType.Video ? Resources.document_music
                    : extension.Equals(".rtf", StringComparison.OrdinalIgnoreCase) ? Resources.text_rich_colored : Resources.document);
                index = ImageList.Images.Count - 1;
                indexes[extension] = index;
            }
            return index;
        }
    }
}
