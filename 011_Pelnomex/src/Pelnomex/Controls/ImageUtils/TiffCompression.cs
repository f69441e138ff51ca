namespace Pelnomex.Controls.ImageUtils
{
    /// <summary>
    /// Compression settings for TIFF encoding
    /// </summary>
    public enum TiffCompression
    {
        /// <summary>
        /// No Compression. 
        /// </summary>
        None = 0,

        /// <summary>
        /// CCITT Group 3 (1-Dimensional modified Huffman run length encoding) compression. Bitmap only. 
        /// </summary>
        RLE = 1,

        /// <summary>
        /// CCITT Group 3 (Facsimile-compatible) compression. Bitmap only. 
        /// </summary>
        CCITT3 = 2,

        /// <summary>
        /// CCITT Group 4 (Facsimile-compatible) compression. Bitmap only. 
        /// </summary>
        CCITT4 = 3,

        /// <summary>
        /// LZW compression. 
        /// </summary>
        LZW = 4
    }
}
