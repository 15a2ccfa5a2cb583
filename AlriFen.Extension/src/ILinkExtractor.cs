/*
 * Describes a link extractor that starts from a URL or a trailer and reports to its parent web
 * behavior. It keeps the caught link, and CheckDownloadFileCompleted has the
 * AsyncCompletedEventHandler signature that WebClient completion events use.
 */
using System.ComponentModel;

namespace AlriFen.Extension
{
    public interface ILinkExtractor
    {
        void Cancel();
        void CheckDownloadFileCompleted(object sender, AsyncCompletedEventArgs e);
        LinkStruct LinkCatched { get; set; }
        IWebBehavior ParentBehavior { get; set; }
        void Start(string strURL);
        void Start(ITrailer t);
        void StartFromTrailerLinks(ITrailer t);
        string UrlToGet { get; set; }
        ITrailer Trailer { get; set; }
    }
}
