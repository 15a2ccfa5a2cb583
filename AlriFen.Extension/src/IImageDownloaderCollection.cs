/*
 * Describes a group of image downloaders kept in a non-generic ArrayList and owned by a trailer
 * collection. It can start every download or one chosen by index, and it reports each finished
 * item through an event.
 */
using System.Collections;

namespace AlriFen.Extension
{
    public interface IImageDownloaderCollection
    {
        void Add(ITrailerCollection sender, string ImageUrl, int ImageIndex, ITrailer t);
        void Add(IImageDownloader tr);
        void Clear();
        ITrailerCollection Container { get; set; }
        event DownloadCompleteForOneItemEvent DownloadCompleteForOneItem;
        ArrayList Items { get; set; }
        void Start(int which);
        void Start();
    }
}
