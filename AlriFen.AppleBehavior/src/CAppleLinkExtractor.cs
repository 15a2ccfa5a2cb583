/*
 * Turns a URL into a downloadable link and file name for the base link extractor. URLs ending in
 * ".mov" are used directly. Any other URL opens a modal link form, set up with the cached trailer
 * and either a feed address rewritten to http or the page URL itself. After the form closes, its
 * link becomes the result. Both paths report through the completion event, and the trailer
 * overloads funnel into the string overload.
 */
using System;
using System.ComponentModel;
using AlriFen.Classes;


namespace AlriFen
{
    public class CAppleLinkExtractor : CLinkExtractor
    {
        public CAppleLinkExtractor()
        {
        }

        public override void Start(string strURL)
        {
            UrlToGet = strURL;
            // An empty or whitespace-only URL returns here without raising the completion event.
            if (UrlToGet.Trim() == "")
            {
                return;
            }

            // Only the last four characters of the trimmed URL are compared, so "h/clip.mov" goes
            // to the direct branch below.
            if (UrlToGet.Trim().Substring(UrlToGet.Trim().Length - 4, 4) != ".mov")
            {
                var frmAppleDownloader = new frmAppleLinks();

                Trailer trailer = TrailerCollection.theCache.FindInCollection(strURL);
                frmAppleDownloader.Trailer = trailer;

                if (FileSystem.ExtractFileExtension(UrlToGet, "/") == ".xml" && UrlToGet.IndexOf("itms://") != -1)
                {
                    frmAppleDownloader.txtDirectGetLink.Text = UrlToGet.Substring(UrlToGet.IndexOf("itms://")).Replace("itms://", "http://");
                    frmAppleDownloader.LoadLinksList();
                    // Fetching starts automatically only when a cached trailer exists and has no
                    // links yet.
                    if (trailer != null && trailer.links.Count < 1)
                        frmAppleDownloader.StartWithDirectLink();
                }
                else if (FileSystem.ExtractFileExtension(UrlToGet, "/") == ".xml" && UrlToGet.IndexOf("itpc://") != -1)
                {
                    frmAppleDownloader.txtDirectGetLink.Text = UrlToGet.Substring(UrlToGet.IndexOf("itpc://")).Replace("itpc://", "http://");
                    frmAppleDownloader.LoadLinksList();
                    if (trailer != null && trailer.links.Count < 1)
                        frmAppleDownloader.StartWithDirectLink();
                }
                else
                {
                    frmAppleDownloader.txtURLToGet.Text = strURL;
                    frmAppleDownloader.LoadLinksList();
                    if (trailer != null && trailer.links.Count < 1)
                        frmAppleDownloader.Start();
                }

                // The call blocks until the form closes, so the link is read only after the user
                // finishes.
                frmAppleDownloader.ShowDialog(CommonFunctions.CurrentFrmAlriFen);
                LinkCatched = frmAppleDownloader.txtLink.Text;
                DownloadFileName = FileSystem.ExtractFileName(LinkCatched, "/");
                // The form's cancel flag becomes the event's cancelled state.
                OnLinkAckquireCompletedEvent(new AsyncCompletedEventArgs(null, frmAppleDownloader.FormCanceled, null));
            }
            else
            {
                /* It's not apple extractor :D */
                LinkCatched = UrlToGet;
                DownloadFileName = FileSystem.ExtractFileName(LinkCatched, "/");
                OnLinkAckquireCompletedEvent(new AsyncCompletedEventArgs(null, false, null));
            }
        }
        public override void StartFromTrailerLinks(Trailer t)
        {
            // Delegates to the trailer overload, which passes on the trailer's url.
            Start(t);
        }
        public override void Start(Trailer t)
        {
            Start(t.url);
        }

        public override void CheckDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
