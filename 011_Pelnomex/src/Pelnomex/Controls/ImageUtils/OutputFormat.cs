namespace Pelnomex.Controls.ImageUtils
{
    /// <summary>
    /// Indicates the output format for processed images.
    /// </summary>
    public enum OutputFormat
    {
        /// <summary>
        /// JPEG output format.
        /// </summary>
        JPEG,

        /// <summary>
        /// PNG output format.
        /// </summary>
        PNG,

        /// <summary>
        /// TIFF output format.
        /// </summary>
        TIFF,

        /// <summary>
        /// BMP output format.
        /// </summary>
        BMP
    }
}
