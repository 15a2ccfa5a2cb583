/*
 * Describes a site-specific source of trailers. It creates trailers, says whether it can handle a
 * link and prepares WebClient instances. It tracks paging state (page, first and last index, page
 * size, movie count) and search text, and it keeps separate cache, downloaded and deleted
 * collections. Folder and file getters supply its working paths, and toolbar nodes from
 * ArrangeToolbar come back through OnToolBarClick. OnPageLoadCompleted has the
 * AsyncCompletedEventHandler shape used by WebClient.
 */
using System.Net;
using System.Xml;

namespace AlriFen.Extension
{
    public interface IWebBehavior
    {
        ITrailer CreateTrailer();
        /// <summary>
        /// Two overloads resolve a link either from a trailer or straight from a URL string.
        /// </summary>
        string AckquireLink(ITrailer t);
        string AckquireLink(string url);
        ITreeNode[] ArrangeToolbar();
        void ArrangeWebClient(WebClient wcCheck);
        void CancelImageGet();
        bool CanYouManageThisLink(string _strURL);
        int CurrentFirst { get; set; }
        int CurrentLast { get; set; }
        int CurrentPage { get; set; }
        string CurrentPageTypeName { get; set; }
        ITrailerCollection DeletedTrailers { get; set; }
        ITrailerCollection DownloadedTrailers { get; set; }
        object ExtraData { get; set; }
        string GetCacheFile();
        string GetCacheFolder();
        string GetDeletedsFolder();
        string GetDownloadedsFolder();
        void GetImage(ITrailer t);
        string GetMovieFolder();
        string GetRssFeedFileUrl();
        string GetRssFile();
        string GetSourceDir();
        string GetTempFolder();
        string GetTypeName();
        int MovieCount { get; set; }
        void OnPageLoadCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
        void OnToolBarClick(ITreeNode tr);
        bool PageExists(string _strPage);
        int PageSize { get; set; }
        ITrailerCollection ParentCollection { get; set; }
        void Refresh();
        void RetrieveClip(ITrailer t, XmlNode def);
        string[] RSSFeeds { get; set; }
        void Search();
        string SearchString { get; set; }
        ITrailerCollection theCache { get; set; }
        /// <summary>
        /// Any implementing class already meets this member through the public object.ToString, so
        /// only classes that override it change what callers see.
        /// </summary>
        string ToString();
        string UserFriendlyName { get; set; }
        string GetSafeRssFeed(string Feed);
        string GetUnSafeRssFeed(string Feed);
    }
}
