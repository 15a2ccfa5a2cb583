/*
 * Describes a single image download that links an image URL and image-list index to a trailer,
 * belongs to a downloader collection and raises DownloadComplete when it finishes.
 */
namespace AlriFen.Extension
{
    public interface IImageDownloader
    {
        void Cancel();
        IImageDownloaderCollection Container { get; set; }
        event DownloadCompleteEvent DownloadComplete;
        bool DownloadCompleted { get; set; }
        int ImageIndex { get; set; }
        string ImageUrl { get; set; }
        void StartDownload();
        ITrailer Trailer { get; set; }
    }
}
