/*
 * Carries a progress message together with a file index and a file count.
 */
namespace Updater
{
    public class DownloadProgressInfo
    {
        public string Message { get; set; }
        public int FileIndex { get; set; }
        public int FileCount { get; set; }
    }
}
