/*
 * Describes a titled and described set of trailers stored in a Collection<ITrailer>. The set is
 * tied to one web behavior and exposes a WebClient, and it supports adding, lookup by URL,
 * reloading, cancelling and saving to a file.
 */
using System.Net;

namespace AlriFen.Extension
{
    public interface ITrailerCollection
    {
        void Add(ITrailer tr);
        void Cancel();
        string CollectionDescription { get; set; }
        string CollectionGenerator { get; set; }
        string CollectionLink { get; set; }
        string CollectionTitle { get; set; }
        ITrailer FindInCollection(string url);
        /// <summary>
        /// Unlike ITrailer.IsFoundOnList, this takes the trailer to search as well as the URL.
        /// </summary>
        int IsFoundOnList(ITrailer t, string url);
        System.Collections.ObjectModel.Collection<ITrailer> Items { get; set; }
        void Reload();
        void SaveToFile(string strIn);
        IWebBehavior WebBehavior { get; }
        WebClient WebClient { get; }
    }
}
